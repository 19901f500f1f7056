// Stand-in for the PPJ runtime (Gupta SQLWindows → .NET conversion runtime): the SAL value types SalNumber, SalString, SalBoolean, SalDateTime, SalArray<T>, SalWindowHandle.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Pelsaria.PPJ.Runtime.Windows;

namespace Pelsaria.PPJ.Runtime
{
	public struct SalNumber
	{
		readonly decimal w;
		public SalNumber(decimal d) { w = d; }
		public static readonly SalNumber Null = new SalNumber(0);

		public static implicit operator SalNumber(int v) => new SalNumber(v);
		public static implicit operator SalNumber(long v) => new SalNumber(v);
		public static implicit operator SalNumber(decimal v) => new SalNumber(v);
		public static implicit operator SalNumber(double v) => new SalNumber((decimal)v);
		public static implicit operator SalNumber(bool v) => new SalNumber(v ? 1 : 0);
		// the only implicit conversion to a primitive (switch/Convert.ToBoolean need exactly one)
		public static implicit operator int(SalNumber v) => (int)v.w;
		public static explicit operator decimal(SalNumber v) => v.w;
		public static explicit operator double(SalNumber v) => (double)v.w;
		public static explicit operator long(SalNumber v) => (long)v.w;
		public static explicit operator bool(SalNumber v) => v.w != 0;
		public static explicit operator IntPtr(SalNumber v) => new IntPtr((long)v.w);

		public static bool operator true(SalNumber v) => v.w != 0;
		public static bool operator false(SalNumber v) => v.w == 0;
		public static bool operator !(SalNumber v) => v.w == 0;
		public static SalNumber operator -(SalNumber a) => -a.w;
		public static SalNumber operator +(SalNumber a, SalNumber b) => a.w + b.w;
		public static SalNumber operator -(SalNumber a, SalNumber b) => a.w - b.w;
		// * and % are not called by the program; defined so they do not fall back to int arithmetic through the implicit int
		public static SalNumber operator *(SalNumber a, SalNumber b) => a.w * b.w;
		public static SalNumber operator /(SalNumber a, SalNumber b) => a.w / b.w;
		public static SalNumber operator %(SalNumber a, SalNumber b) => a.w % b.w;
		public static SalNumber operator &(SalNumber a, SalNumber b) => (long)a.w & (long)b.w;
		public static SalNumber operator |(SalNumber a, SalNumber b) => (long)a.w | (long)b.w;
		public static bool operator ==(SalNumber a, SalNumber b) => a.w == b.w;
		public static bool operator !=(SalNumber a, SalNumber b) => a.w != b.w;
		public static bool operator <(SalNumber a, SalNumber b) => a.w < b.w;
		public static bool operator >(SalNumber a, SalNumber b) => a.w > b.w;
		public static bool operator <=(SalNumber a, SalNumber b) => a.w <= b.w;
		public static bool operator >=(SalNumber a, SalNumber b) => a.w >= b.w;

		public override bool Equals(object o) => o is SalNumber n && n.w == w;
		public override int GetHashCode() => w.GetHashCode();
		public override string ToString() => w.ToString("0.############################", CultureInfo.InvariantCulture);
		public SalWindowHandle ToWindowHandle() => SalWindowHandle.AusNummer(this);
	}

	public struct SalString
	{
		readonly string s;
		SalString(string v) { s = v; }
		public static readonly SalString Null = default(SalString);
		string W => s ?? "";
		public int Length => W.Length;

		public static implicit operator SalString(string v) => new SalString(v);
		public static implicit operator string(SalString v) => v.W;
		// a condition through true/false, not an implicit bool: that would make string/bool overloads (WriteLine, ...) ambiguous
		public static bool operator true(SalString v) => v.W.Length > 0;
		public static bool operator false(SalString v) => v.W.Length == 0;
		public static bool operator !(SalString v) => v.W.Length == 0;
		public static SalString operator +(SalString a, SalString b) => a.W + b.W;
		public static bool operator ==(SalString a, SalString b) => a.W == b.W;
		public static bool operator !=(SalString a, SalString b) => a.W != b.W;
		// exact overloads against string, else String's own == makes `s == "x"` ambiguous
		public static bool operator ==(SalString a, string b) => a.W == (b ?? "");
		public static bool operator !=(SalString a, string b) => a.W != (b ?? "");
		public static bool operator ==(string a, SalString b) => (a ?? "") == b.W;
		public static bool operator !=(string a, SalString b) => (a ?? "") != b.W;
		public override bool Equals(object o) => o is SalString v && v.W == W || o is string t && t == W;
		public override int GetHashCode() => W.GetHashCode();
		public override string ToString() => W;

		public SalString ToUpper() => W.ToUpper();
		public SalString ToLower() => W.ToLower();
		public SalString Trim() => W.Trim();

		// SalStrScan: case-insensitive, % and _ as wildcards, \ escapes; 0-based position or -1
		public SalNumber Scan(string sMuster)
		{
			var r = new StringBuilder();
			for (int i = 0; i < sMuster.Length; i++)
			{
				char c = sMuster[i];
				r.Append(c == '%' ? ".*?" : c == '_' ? "." : Regex.Escape((c == '\\' && i + 1 < sMuster.Length ? sMuster[++i] : c).ToString()));
			}
			Match m = Regex.Match(W, r.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
			return m.Success ? m.Index : -1;
		}

		// SalStrReplace: nLength characters from nStart replaced
		public SalString Replace(SalNumber nStart, SalNumber nLength, SalString sNeu)
		{
			int a = Math.Min(Math.Max(0, (int)nStart), W.Length);
			return W.Substring(0, a) + sNeu.W + W.Substring(Math.Min(W.Length, a + Math.Max(0, (int)nLength)));
		}

		// SalStrTokenize: start delimiters skipped before a token, any end delimiter ends it; tokens from index 0; returns the count
		public SalNumber Tokenize(SalString sStart, SalString sEnde, SalArray<SalString> saTokens)
		{
			string q = W, a = sStart.W, e = sEnde.W;
			int n = 0, i = 0;
			while (i < q.Length)
			{
				while (i < q.Length && a.IndexOf(q[i]) >= 0)
					i++;
				int k = i;
				while (i < q.Length && e.IndexOf(q[i]) < 0)
					i++;
				saTokens[n++] = q.Substring(k, i - k);
				i++;
			}
			return n;
		}

		static bool Zahl(string t, out decimal d) =>
			decimal.TryParse(t.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)
			|| decimal.TryParse(t.Trim(), NumberStyles.Float, CultureInfo.GetCultureInfo("de-DE"), out d);
		public bool IsValidNumber() => Zahl(W, out _);
		public SalNumber ToNumber() => Zahl(W, out decimal d) ? d : 0;

		// string handles: a runtime table number ↔ string (numbers from 1 000 000 on, apart from small numbers and window numbers)
		static readonly Dictionary<long, string> handles = new Dictionary<long, string>();
		static long nNaechster = 1000000;
		public SalNumber ToHandle()
		{
			lock (handles)
			{
				handles[++nNaechster] = W;
				return nNaechster;
			}
		}
		public static SalString FromHandle(SalNumber nHandle, bool bFreigeben) => FromHandle((long)nHandle, bFreigeben);
		public static SalString FromHandle(IntPtr nHandle, bool bFreigeben) => FromHandle((long)nHandle, bFreigeben);
		static SalString FromHandle(long n, bool bFreigeben)
		{
			lock (handles)
			{
				handles.TryGetValue(n, out string v);
				if (bFreigeben)
					handles.Remove(n);
				return v;
			}
		}
	}

	public struct SalBoolean
	{
		readonly bool b;
		SalBoolean(bool v) { b = v; }
		public static implicit operator SalBoolean(bool v) => new SalBoolean(v);
		public static implicit operator bool(SalBoolean v) => v.b;
		public override string ToString() => b ? "1" : "0";
	}

	// no own comparison operators: DateTime's apply through the implicit conversions
	public struct SalDateTime
	{
		readonly DateTime d;
		SalDateTime(DateTime v) { d = v; }
		public static readonly SalDateTime Null = default(SalDateTime);
		public static SalDateTime Current => DateTime.Now;
		public bool IsNull => d == DateTime.MinValue;
		public static implicit operator SalDateTime(DateTime v) => new SalDateTime(v);
		public static implicit operator DateTime(SalDateTime v) => v.d;
		public string ToString(string sFormat) => d.ToString(sFormat, CultureInfo.InvariantCulture);
		public override string ToString() => IsNull ? "" : d.ToString(CultureInfo.InvariantCulture);
	}

	public class SalArray<T>
	{
		readonly int nUnten;
		readonly List<T> werte = new List<T>();
		static readonly bool bErzeugen = !typeof(T).IsValueType && typeof(T) != typeof(string) && typeof(T).GetConstructor(Type.EmptyTypes) != null;

		public SalArray() { }
		public SalArray(string sGrenzen) { nUnten = int.Parse(sGrenzen.Split(':')[0].Trim()); }

		public SalNumber Count => nUnten + werte.Count;

		public T this[SalNumber i]
		{
			get
			{
				int k = (int)i - nUnten;
				if (k < werte.Count && (werte[k] != null || !bErzeugen))
					return werte[k];
				if (!bErzeugen)
					return default(T);
				return this[i] = Activator.CreateInstance<T>();
			}
			set
			{
				int k = (int)i - nUnten;
				while (werte.Count <= k)
					werte.Add(default(T));
				werte[k] = value;
			}
		}
	}

	public struct SalWindowHandle
	{
		readonly Control c;
		SalWindowHandle(Control v) { c = v; }
		public static readonly SalWindowHandle Null = default(SalWindowHandle);

		public static implicit operator SalWindowHandle(Control v) => new SalWindowHandle(v);
		public static implicit operator Control(SalWindowHandle h) => h.c;
		public static explicit operator bool(SalWindowHandle h) => h.c != null && !h.c.IsDisposed;
		public static bool operator ==(SalWindowHandle a, SalWindowHandle b) => a.c == b.c;
		public static bool operator !=(SalWindowHandle a, SalWindowHandle b) => a.c != b.c;
		public override bool Equals(object o) => o is SalWindowHandle h && h.c == c;
		public override int GetHashCode() => c == null ? 0 : c.GetHashCode();

		// window numbers: a runtime table control ↔ number (from 0x10000000 on)
		static readonly Dictionary<Control, int> nummern = new Dictionary<Control, int>();
		static readonly Dictionary<int, Control> fenster = new Dictionary<int, Control>();
		public SalNumber ToNumber()
		{
			if (c == null)
				return 0;
			lock (nummern)
			{
				if (!nummern.TryGetValue(c, out int n))
				{
					nummern[c] = n = 0x10000000 + nummern.Count;
					fenster[n] = c;
				}
				return n;
			}
		}
		internal static SalWindowHandle AusNummer(SalNumber n)
		{
			lock (nummern)
				return fenster.TryGetValue((int)(long)n, out Control c) ? c : null;
		}

		public SalNumber SendMessage(int nMsg, SalNumber wParam = default(SalNumber), SalNumber lParam = default(SalNumber)) =>
			c == null ? 0 : nMsg == 16 && c is SalFormWindow f ? f.Schliessen(wParam, lParam) : Nachrichten.Zahl(Nachrichten.Senden(c, nMsg, wParam, lParam).Return);
		public bool PostMessage(int nMsg, SalNumber wParam = default(SalNumber), SalNumber lParam = default(SalNumber)) =>
			c != null && Nachrichten.Posten(c, nMsg, wParam, lParam);

		public bool DestroyWindow()
		{
			if (c == null || c.IsDisposed)
				return false;
			if (c is SalFormWindow f)
				return f.DestroyWindow();
			c.Dispose();
			return true;
		}

		// SAL parent: a form's MDI parent or owner; a control's nearest SAL window or form
		public SalWindowHandle GetParent()
		{
			if (c is Form f)
				return (Control)f.MdiParent ?? f.Owner;
			Control p = c?.Parent;
			while (p != null && !(p is ISalFenster) && !(p is Form))
				p = p.Parent;
			return p;
		}

		public SalNumber GetControlType() => c is TextBoxBase ? 1 : 0;
	}
}
