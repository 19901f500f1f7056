/*
 * Runs the unattended Fibu jobs. FiAutomatikINI loads global values and rights, opens the shared
 * log, runs every section that the parameter INI file lists for "Fibuimport" through
 * FiDirektFlexImport, then the export and the collected evaluations. FiDirektStapelVerbuchen reads
 * STAPEL=<number> from the command-line arguments. For each valid number it locks the batch,
 * checks it, releases it, locks it again and books it, writing to a per-user batch log. Its
 * working state lives in a SqlLocals object that an SqlContext wraps for the whole call, and it
 * uses Basis.gsSqlString and gnSqlFetch as scratch, so those globals change.
 */
using System;
using Pelsaria.PPJ.Runtime;
using Pelsaria.PPJ.Runtime.Sql;
using Pelsaria.ProFI.Basis;
using Pelsaria.ProFI.General;

namespace Pelsaria.ProFI.Fibu
{
	public static class Int
	{
		/****************************************************************************
		 * FiAutomatikINI
		 ***************************************************************************/
		public static void FiAutomatikINI(ref SalNumber pbQuitOnExit)
		{
			// This instance is used only to derive the log file name from the parameter INI file.
			fcFi_FlexImport FlexImport = new fcFi_FlexImport();

			// Loads the global values, determines rights with argument 1 and applies the values,
			// the same sequence FiDirektStapelVerbuchen uses.
			General.Int.FiGlobaleWerteHolen();
			General.Int.FiRechteBestimmen(1);
			General.Int.FiGlobaleWerteSetzen();
			// The shared log is initialized and opened here because FiDirektFlexImport writes to
			// it.
			General.Var.Statics.gProtokoll.Init("Protokolldatei", FlexImport.ProtokollDatei(Basis.Var.Statics.gsParameterIniDatei));
			General.Var.Statics.gProtokoll.Open();
			General.Var.Statics.gProtokoll.WriteStartProtokoll();
			// The caller gets the Global/Exit flag back by reference to decide whether to quit.
			pbQuitOnExit = Basis.Int.PrivateProfileGetBoolean("Global", "Exit", Basis.Var.Statics.gsParameterIniDatei);
			FiDirektFlexImport(General.Var.Statics.gProtokoll);
			General.Int.OpSyrodorExport();
			General.Int.FiSammelauswertungenEinlesen(General.Var.Statics.gProtokoll);
			// When the flag is not set, no end marker is written and the shared log is left open.
			if(pbQuitOnExit)
			{
				General.Var.Statics.gProtokoll.WriteEndeProtokoll();
				General.Var.Statics.gProtokoll.Close();
			}
		} // FiAutomatikINI

		/****************************************************************************
		 * FiDirektFlexImport
		 ***************************************************************************/
		public static void FiDirektFlexImport(fcFi_TextDatei lp_Protokoll)
		{
			SalNumber nAnz = SalNumber.Null;
			SalArray<SalString> saFile = new SalArray<SalString>();
			SalNumber i = SalNumber.Null;
			fcFi_FlexImport FlexImport = new fcFi_FlexImport();
			SalString sInfo = "";

			// Fills saFile with the section names for "Fibuimport" from the parameter INI file;
			// the return value is used as the entry count.
			nAnz= Basis.Int.PrivateProfileEnumSectionNames("Fibuimport", saFile, Basis.Var.Statics.gsParameterIniDatei);
			// A count of zero skips the loop; otherwise indices run from 0 to nAnz - 1.
			if(nAnz)
				for(i = 0; i < nAnz; i = i + 1)
				{
					// Each section is logged as a blank line, its name, FlexImport.Info() and the
					// sInfo text that Direkt fills by reference; one sInfo variable serves all
					// sections.
					lp_Protokoll.WriteLine("");
					lp_Protokoll.WriteLine(saFile[i]);
					FlexImport.Direkt(saFile[i], ref sInfo);
					lp_Protokoll.WriteLine(FlexImport.Info());
					lp_Protokoll.WriteLine(sInfo);
				}
		} // FiDirektFlexImport

		/****************************************************************************
		 * FiDirektStapelVerbuchen
		 ***************************************************************************/
		public static SalNumber FiDirektStapelVerbuchen()
		{
			SqlLocals.FiDirektStapelVerbuchenLocals locals = new SqlLocals.FiDirektStapelVerbuchenLocals();
			// The SQL texts below bind INTO :StapArt.sBelegNr and :nAbschluß, which match fields
			// of locals, the object this SqlContext is built over.
			using(new SqlContext(locals))
			{
				General.Int.FiGlobaleWerteHolen();
				General.Int.FiRechteBestimmen(1);
				General.Int.FiGlobaleWerteSetzen();
				locals.nGefundenerStapel = 0;
				// Arguments are walked from the last down to index 1, so index 0 is never read;
				// with nArgCount 3 the loop reads indices 2 and 1.
				locals.nAnzahlParameter = Sys.nArgCount;
				while(locals.nAnzahlParameter > 1)
				{
					locals.nAnzahlParameter = locals.nAnzahlParameter - 1;
					// Trimming and upper-casing let "stapel=12" match as well.
					Basis.Var.Statics.gsSqlString = Sys.strArgArray[locals.nAnzahlParameter].Trim().ToUpper();
					Basis.Var.Statics.gnSqlFetch = Basis.Var.Statics.gsSqlString.Scan("STAPEL=");
					if(Basis.Var.Statics.gnSqlFetch > -1)
					{
						// Deletes everything up to and including "STAPEL="; for "/STAPEL=12" the
						// scan finds position 1, so 1 + 7 = 8 characters go and "12" remains.
						Basis.Var.Statics.gsSqlString = Basis.Var.Statics.gsSqlString.Replace(0, Basis.Var.Statics.gnSqlFetch + "STAPEL=".Length, "");
						// A remainder that is not a number is skipped without any log entry.
						if(Basis.Var.Statics.gsSqlString.IsValidNumber())
						{
							locals.nGefundenerStapel = Basis.Var.Statics.gsSqlString.ToNumber();
							General.Var.Statics.gbFi_HinweisAbbruch = 0;
							locals.Hinweis.Init(Basis.Int.NLSTranslate("Stapel-Überprüfung"), Basis.Int.NLSTranslate("Stapel-Überprüfung"), Basis.Int.NLSTranslate("Soll die Stapel-Überprüfung abgebrochen werden?"));
							locals.Hinweis.bEigen = 0;
							// The log path is the company directory plus the file-name-safe form
							// of "fi_dstap_" and the user name without domain, plus ".txt".
							locals.Protokoll.Init("Stapel-Protokolldatei", Basis.Var.Statics.gsFirmaVerzeichnis + Basis.Int.FileStrAsFileNameX("fi_dstap_" + Basis.Int.UserWithoutDomainname(Basis.Var.Statics.gsFibuBenutzer)) + ".txt");
							// All four SQL handles and both Stapel connections are opened for each
							// batch and closed again after booking.
							locals.SqlStapel[1].Connect();
							locals.SqlStapel[2].Connect();
							locals.SqlStapel[3].Connect();
							locals.SqlStapel[4].Connect();
							locals.Stapel.Connect();
							locals.Stapel.Connect2();
							// First lock, for the check; the log is opened after it, and its
							// header uses StapArt.nRefID and sName.
							SalBoolean bGesperrt = locals.StapArt.Sperre(Basis.Var.Statics.ghSqlFind, locals.nGefundenerStapel);
							if(locals.Protokoll.Open())
								locals.Protokoll.WriteStartProtokoll(Basis.Var.Statics.gsFirmRefID, locals.StapArt.nRefID.ToString(), locals.StapArt.sName);
							if(bGesperrt)
							{
								// Anbu automatic batches get only a log note here and go straight
								// on to booking.
								if(locals.StapArt.IsAnbuAutomatik())
									locals.Protokoll.WriteLine(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Der Stapel ##1 ist ein Automatik-Stapel der Anbu und kann nicht überprüft werden."), locals.StapArt.sName));
								else
								{
									locals.Hinweis.Oben(" Stapel " + locals.StapArt.sName);
									locals.Protokoll.WriteLine("");
									locals.Protokoll.WriteLine(" Stapel-Überprüfung " + locals.StapArt.sName);
									locals.Protokoll.WriteLine("");
									if(!locals.Stapel.Prüfe(Basis.Int.SqlFormatNumber(locals.nGefundenerStapel), locals.Protokoll, locals.Hinweis, locals.SqlStapel[1].hSql, locals.SqlStapel[2].hSql, locals.SqlStapel[3].hSql, ref locals.nHilf1, ref locals.nHilf2))
										locals.Protokoll.WriteLine(" Stapel-Überprüfung mit Fehler beendet");
									locals.Protokoll.WriteLine("");
									locals.Protokoll.WriteLine(" Ende Stapel-Überprüfung " + locals.StapArt.sName);
									locals.Protokoll.WriteLine("");
									// The check lock is released so the second Sperre below can
									// take the lock for booking.
									if(!locals.StapArt.Freigabe(Basis.Var.Statics.ghSqlFind, locals.nGefundenerStapel, ""))
										locals.Protokoll.WriteLine(locals.StapArt.GetError());
								} // if
							}
							else
								locals.Protokoll.WriteLine(locals.StapArt.GetError());

							locals.Hinweis.Oben("Stapel-Verbuchung");
							locals.Hinweis.Text("");
							locals.Hinweis.Unten("");
							// Booking runs only if this second lock succeeds; otherwise only the
							// lock error is logged.
							if(locals.StapArt.Sperre(Basis.Var.Statics.ghSqlFind, locals.nGefundenerStapel))
							{
								locals.Protokoll.WriteLine("");
								locals.Protokoll.WriteLine(" Stapel-Verbuchung " + locals.StapArt.sName);
								locals.Protokoll.WriteLine("");
								// GetAnz with mode 2 and with mode 4 gives counts that are only
								// reported; the message texts say booking skips those entries. The
								// two numbers are joined with "~" to fill ##1 and ##2.
								locals.nAnzahl = locals.Stapel.GetAnz(locals.SqlStapel[1].hSql, locals.nGefundenerStapel, 2);
								if(locals.nAnzahl)
									locals.Protokoll.WriteLine(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Der Stapel ##1 besitzt ##2 Buchungen, die noch nicht überprüft sind.\r\nIn der Verbuchung werden diese Buchungen nicht berücksichtigt."), Basis.Int.SqlFormatNumber(locals.nGefundenerStapel) + "~" + Basis.Int.SqlFormatNumber(locals.nAnzahl)));
								locals.nAnzahl = locals.Stapel.GetAnz(locals.SqlStapel[1].hSql, locals.nGefundenerStapel, 4);
								if(locals.nAnzahl)
									locals.Protokoll.WriteLine(Basis.Int.NLSStrReplaceX(Basis.Int.NLSTranslate("Der Stapel ##1 besitzt ##2 Buchungen, deren Belegdaten in der Zukunft liegen.\r\nIn der Verbuchung werden diese Buchungen nicht berücksichtigt."), Basis.Int.SqlFormatNumber(locals.nGefundenerStapel) + "~" + Basis.Int.SqlFormatNumber(locals.nAnzahl)));
								locals.nCount = locals.nCount + 1;
								// For automatic kinds 2 and 8, the first row in descending
								// c_urbelegid order is read into StapArt.sBelegNr before booking.
								if(locals.StapArt.bAutomatik == 2 || locals.StapArt.bAutomatik == 8)
								{
									locals.SqlStapel[1].sSql = "	SELECT c_urbelegid"
										+ "\r\n" + "		FROM fibu_stapel"
										+ "\r\n" + "		WHERE  i_firm_refid =  " + Basis.Var.Statics.gsFirmRefID
										+ "\r\n" + "		AND i_stapel_refid = " + Basis.Int.SqlFormatNumber(locals.nGefundenerStapel)
										+ "\r\n" + "		ORDER BY c_urbelegid DESC"
										+ "\r\n" + "		INTO :StapArt.sBelegNr ";

									// If prepare, execute or fetch fails, sBelegNr is set to "" so
									// Freigabe later gets an empty document number.
									if(!(locals.SqlStapel[1].hSql.PrepareAndExecute(locals.SqlStapel[1].sSql, (SalSqlHandle hSql) => {return locals.SqlStapel[1].Error();}) && locals.SqlStapel[1].hSql.FetchNext(ref Basis.Var.Statics.gnSqlFetch, (SalSqlHandle hSql) => {return locals.SqlStapel[1].Error();})))
										locals.StapArt.sBelegNr = "";

									// Kind 2 sets bWiederKehrend to -2 before StapArt is handed to
									// Verbuche.
									if(locals.StapArt.bAutomatik == 2)
										locals.StapArt.bWiederKehrend = -2;
								} // if

								locals.Hinweis.Oben(" Stapel " + locals.StapArt.sName);
								if(locals.Stapel.Verbuche(locals.SqlStapel[1].hSql, locals.SqlStapel[2].hSql, locals.SqlStapel[3].hSql, locals.SqlStapel[4].hSql, Basis.Int.SqlFormatNumber(locals.nGefundenerStapel), 0, 0, locals.Hinweis, locals.Protokoll, locals.StapArt))
								{
									// Kind 4: when GetAnz mode 1 returns zero,
									// an19_einstellung.d_letzte_kalk is set to
									// StapArt.dtLetzteKalk, then the batch is deleted and
									// committed.
									if(locals.StapArt.bAutomatik == 4)
									{
										if(!locals.Stapel.GetAnz(locals.SqlStapel[1].hSql, locals.nGefundenerStapel, 1))
										{
											locals.SqlStapel[1].sSql = "UPDATE an19_einstellung"
												+ "\r\n" + "		SET d_letzte_kalk = " + Basis.Int.SqlFormatDate(locals.StapArt.dtLetzteKalk)
												+ "\r\n" + "		WHERE  i_firmid =  " + Basis.Var.Statics.gsFirmRefID;
											if(locals.SqlStapel[1].hSql.PrepareAndExecute(locals.SqlStapel[1].sSql, (SalSqlHandle hSql) => {return locals.SqlStapel[1].Error();}))
											{
												// The commit is tried only if Löschen succeeded; if
												// either fails, the batch is released.
												if(locals.StapArt.Löschen(locals.SqlStapel[1].hSql, locals.nGefundenerStapel) == false || Basis.Int.GlobalSqlCommit(locals.SqlStapel[1].hSql) == false)
												{
													locals.Protokoll.WriteLine(Basis.Int.NLSTranslate("Der Stapel kann nicht gelöscht werden."));
													if(!locals.StapArt.Freigabe(Basis.Var.Statics.ghSqlFind, locals.nGefundenerStapel, ""))
														locals.Protokoll.WriteLine(locals.StapArt.GetError());
												} // if
											}
											else
											{
												locals.Protokoll.WriteLine(Basis.Int.NLSTranslate("Die Anbu kann nicht informiert werden."));
												if(!locals.StapArt.Freigabe(Basis.Var.Statics.ghSqlFind, locals.nGefundenerStapel, ""))
													locals.Protokoll.WriteLine(locals.StapArt.GetError());
											} // if
										} // if
									}
									else if(locals.StapArt.bAutomatik == 2 ||locals.StapArt.bAutomatik == 8)
									{
										if(locals.StapArt.bAutomatik == 2)
										{
											// Kind 2 runs the same mode-1 zero test and then reads
											// si_abschluss into nAbschluß.
											if(!locals.Stapel.GetAnz(locals.SqlStapel[1].hSql, locals.nGefundenerStapel, 1))
											{
												locals.SqlStapel[1].sSql = "SELECT si_abschluss FROM an19_einstellung"
													+ "\r\n" + "		INTO :nAbschluß"
													+ "\r\n" + "		WHERE  i_firmid =  " + Basis.Var.Statics.gsFirmRefID;
												if(locals.SqlStapel[1].hSql.PrepareAndExecute(locals.SqlStapel[1].sSql, (SalSqlHandle hSql) => {return locals.SqlStapel[1].Error();}) && locals.SqlStapel[1].hSql.FetchNext(ref Basis.Var.Statics.gnSqlFetch, (SalSqlHandle hSql) => {return locals.SqlStapel[1].Error();}))
												{
													// If bit 4 is clear, the value becomes 24 when bit
													// 16 is set and 8 otherwise: 17 gives 24, 1 gives 8,
													// and 5 stays 5.
													if(!(locals.nAbschluß & 4))
													{
														if(locals.nAbschluß & 16)
															locals.nAbschluß = 24;
														else
															locals.nAbschluß = 8;
														locals.SqlStapel[1].sSql = "UPDATE an19_einstellung"
															+ "\r\n" + "		SET si_abschluss = " + Basis.Int.SqlFormatNumber(locals.nAbschluß)
															+ "\r\n" + "		WHERE  i_firmid =  " + Basis.Var.Statics.gsFirmRefID;
														if(locals.SqlStapel[1].hSql.PrepareAndExecute(locals.SqlStapel[1].sSql, (SalSqlHandle hSql) => {return locals.SqlStapel[1].Error();}) == false)
															locals.Protokoll.WriteLine(Basis.Int.NLSTranslate("Die Anbu kann nicht informiert werden."));
													} // if
												}
												else
													locals.Protokoll.WriteLine(Basis.Int.NLSTranslate("Die Anbu kann nicht informiert werden."));
											} // if
										} // if

										// For kinds 2 and 8 the batch is released with sBelegNr
										// here, and then released a second time with "" below.
										if(!locals.StapArt.Freigabe(Basis.Var.Statics.ghSqlFind, locals.nGefundenerStapel, locals.StapArt.sBelegNr))
											locals.Protokoll.WriteLine(locals.StapArt.GetError());
									} // if

									// Every successful booking ends with this release; after a
									// failed Verbuche only a blank line is logged.
									if(!locals.StapArt.Freigabe(Basis.Var.Statics.ghSqlFind, locals.nGefundenerStapel, ""))
										locals.Protokoll.WriteLine(locals.StapArt.GetError());
								}
								else
									locals.Protokoll.WriteLine("");
								locals.Protokoll.WriteLine("");
								locals.Protokoll.WriteLine(" Ende Stapel-Verbuchung " + locals.StapArt.sName);
								locals.Protokoll.WriteLine("");
							}
							else
								locals.Protokoll.WriteLine(locals.StapArt.GetError());
							// Closing order for each processed batch: Stapel connections, SQL
							// handles 1 to 4, log end marker, log file, notice window.
							locals.Stapel.Disconnect();
							locals.Stapel.Disconnect2();
							locals.SqlStapel[1].Disconnect();
							locals.SqlStapel[2].Disconnect();
							locals.SqlStapel[3].Disconnect();
							locals.SqlStapel[4].Disconnect();
							locals.Protokoll.WriteEndeProtokoll(Basis.Var.Statics.gsFirmRefID, locals.StapArt.nRefID.ToString(), locals.StapArt.sName);
							locals.Protokoll.Close();
							locals.Hinweis.Ende();
						} // if
					} // if
				} // while
				// Only the last number found counts: a nonzero number gives 1, no argument found
				// gives 0, and STAPEL=0 also gives 0.
				if(locals.nGefundenerStapel)
					return 1;
				else
					return 0;
			}
		} // FiDirektStapelVerbuchen

		/// <summary>
		/// Holds the local state of FiDirektStapelVerbuchen as fields so the SqlContext can resolve
		/// the SQL bind names against them.
		/// </summary>
		private class SqlLocals
		{
			public class FiDirektStapelVerbuchenLocals
			{
				/// <summary>
				/// Target of INTO :nAbschluß; its bits decide the si_abschluss update.
				/// </summary>
				public SalNumber nAbschluß = 0;
				public SalNumber nAnzahl = 0;
				public SalNumber nAnzahlParameter = 0;
				public SalNumber nCount = 0;
				public SalNumber nGefundenerStapel = 0;
				public SalNumber nHilf1 = 0;
				public SalNumber nHilf2 = 0;
				public SalNumber nMandant = 0;
				public fcFi_Hinweis Hinweis = new fcFi_Hinweis();
				public fcFi_TextDatei Protokoll = new fcFi_TextDatei();
				/// <summary>
				/// The bounds "1:4" make the valid indices 1 to 4, matching SqlStapel[1] to
				/// SqlStapel[4].
				/// </summary>
				public SalArray<fcFi_SqlHandle> SqlStapel = new SalArray<fcFi_SqlHandle>("1:4");
				/// <summary>
				/// Takes the lock and the release, and receives sBelegNr through the INTO
				/// :StapArt.sBelegNr bind.
				/// </summary>
				public fcFi_tStapelArt StapArt = new fcFi_tStapelArt();
				public fcFi_Stapel Stapel = new fcFi_Stapel();
			} // FiDirektStapelVerbuchenLocals
		} // SqlLocals
	} // Int
} // NameSpace
