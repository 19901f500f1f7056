// General.Int part: jump-list actions handed to a running Fibu of the same user over a loopback TCP port chosen per user, with a key that only the user can read.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime;

namespace Pelsaria.ProFI.General
{
	public static partial class Int
	{
		private static TcpListener hSprunglisteHoerer;
		private static Form hSprunglisteMain;
		private static string sSprunglisteSchluessel;

		[DllImport("libc", SetLastError = true)]
		private static extern int chmod(string sPfad, int nModus);

		/// <summary>
		/// The port comes only from the module name and the user name, so a caller and the listener
		/// of the same user reach the same port without any setting.
		/// </summary>
		private static int SprunglistePort(Basis.Enums.Module nModul)
		{
			int n = 0;
			foreach (char c in nModul.ToString() + "|" + Environment.UserName)
			{
				// The mask keeps n within 24 bits and never negative, so the port below always
				// falls in 20000..29999.
				n = (n * 31 + c) & 0xFFFFFF;
			}
			return 20000 + n % 10000;
		}

		// The listener's key, in a folder that only the user may open: a caller shows with it that it runs as this user
		private static string SprunglisteSchluesseldatei(Basis.Enums.Module nModul)
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ProFI", "sprungliste_" + nModul);
		}

		private static void SprunglisteSchluesselSchreiben(Basis.Enums.Module nModul)
		{
			string sDatei = SprunglisteSchluesseldatei(nModul), sVerzeichnis = Path.GetDirectoryName(sDatei);
			byte[] b = new byte[32];
			Directory.CreateDirectory(sVerzeichnis);
			// 448 is octal 0700, so only the owner can open the folder; if it cannot be
			// restricted, no key is written.
			if (Environment.OSVersion.Platform == PlatformID.Unix && chmod(sVerzeichnis, 448) != 0)	// 0700
			{
				throw new UnauthorizedAccessException(sDatei);
			}
			using (RandomNumberGenerator r = RandomNumberGenerator.Create())
			{
				r.GetBytes(b);
			}
			// 32 random bytes give 44 Base64 characters; every successful listener start writes a
			// new key over the file.
			sSprunglisteSchluessel = Convert.ToBase64String(b);
			File.WriteAllText(sDatei, sSprunglisteSchluessel);
		}

		// JUMPLIST=<action>[+<arg>]: true where a running instance took the action
		public static bool ExecuteJumpListAction(Basis.Enums.Module nModul, string[] args)
		{
			string sAktion = Array.Find(args, a => a.StartsWith("JUMPLIST=", StringComparison.OrdinalIgnoreCase));
			if (sAktion == null)
			{
				return false;
			}
			try
			{
				using (TcpClient c = new TcpClient())
				{
					c.Connect(IPAddress.Loopback, SprunglistePort(nModul));
					c.ReceiveTimeout = 10000;
					StreamWriter w = new StreamWriter(c.GetStream()) { AutoFlush = true };
					// Substring(9) drops "JUMPLIST=", which is 9 characters long; the line sent is
					// "<key>\t<action>".
					w.WriteLine(File.ReadAllText(SprunglisteSchluesseldatei(nModul)) + "\t" + sAktion.Substring(9));
					// Only an exact "OK" counts; a read that times out after 10 s raises
					// IOException and yields false.
					return new StreamReader(c.GetStream()).ReadLine() == "OK";
				}
			}
			catch (Exception e) when (e is SocketException || e is IOException || e is UnauthorizedAccessException)
			{
				// No listener on the port, no readable key file or no answer: the caller has to
				// handle the action itself.
				return false;
			}
		}

		// The main window of this instance takes the jump-list actions of later calls (the first instance of the user listens)
		public static void SprunglisteHoeren(Form hMain)
		{
			// This is set even when already listening, so later actions go to the newest main
			// window.
			hSprunglisteMain = hMain;
			if (hSprunglisteHoerer != null)
			{
				return;
			}
			// This always uses the Fibu port and key file, so only ExecuteJumpListAction with
			// Module.Fibu reaches this listener.
			TcpListener l = new TcpListener(IPAddress.Loopback, SprunglistePort(Basis.Enums.Module.Fibu));
			try
			{
				// Start comes before the key is written: if another instance already holds the
				// port, its key file stays untouched.
				l.Start();
				SprunglisteSchluesselSchreiben(Basis.Enums.Module.Fibu);
			}
			catch (Exception e) when (e is SocketException || e is IOException || e is UnauthorizedAccessException)
			{
				l.Stop();
				return;
			}
			hSprunglisteHoerer = l;
			// This is a background thread, so it does not keep the process alive after the main
			// window closes.
			new Thread(SprunglisteAnnehmen) { IsBackground = true }.Start();
		}

		private static void SprunglisteAnnehmen()
		{
			while (true)
			{
				using (TcpClient c = hSprunglisteHoerer.AcceptTcpClient())
				{
					try
					{
						c.ReceiveTimeout = 10000;
						// A closed connection gives null, which becomes "" and splits into one
						// part, so it is refused.
						string[] sa = (new StreamReader(c.GetStream()).ReadLine() ?? "").Split('\t');
						Form f = hSprunglisteMain;
						// BeginInvoke needs a live window handle; without one the action is
						// refused rather than lost silently.
						bool bOk = sa.Length == 2 && sa[0] == sSprunglisteSchluessel && f != null && !f.IsDisposed && f.IsHandleCreated;
						if (bOk)
						{
							// The action is queued on the UI thread and not awaited, so "OK" means
							// accepted, not finished.
							f.BeginInvoke(new Action(() => SprunglisteOeffnen(f, sa[1])));
						}
						byte[] b = Encoding.UTF8.GetBytes(bOk ? "OK\n" : "NEIN\n");
						c.GetStream().Write(b, 0, b.Length);
					}
					catch (Exception e) when (e is IOException || e is InvalidOperationException)
					{
					}
				}
			}
		}

		// As the dialog start parameter: <action> alone or with one argument as string handle
		private static void SprunglisteOeffnen(Form f, SalString sAktion)
		{
			SalArray<SalString> saTokens = new SalArray<SalString>();
			// "<action>+<arg>": token 0 is the action number and token 1, if present, goes as a
			// string handle; 16585 is AQ_GRPID_DIALOGBUCHEN.
			SalNumber nTokens = sAktion.Tokenize("", "+", saTokens);
			f.Activate();
			((SalWindowHandle)f).SendMessage(16585, saTokens[0].ToNumber(), nTokens > 1 ? saTokens[1].ToHandle() : (SalNumber)0);
		}
	}
}
