/*
 * Checks every pipe value loaded into tmppipe against label and value-form tables read from two
 * databases, records each failure in crserror with a numeric code, and shows the failures as a
 * report. For each non-empty value it finds the page and the module's ID and tax fields, and
 * validates XREF values by the lengths of their parts. It then resolves the label to a value form,
 * replaces look-alike letters in numeric forms, and checks length, digits and decimals. When a
 * C250 label is split over several rows, those values are joined into one row and the other rows
 * are deleted from tmppipe. The user then chooses whether to continue, and Go returns "Stop" or
 * "OK".
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using VistaDB.DDA;

namespace GALDANEX
{
	internal class cStep01305
	{
		private int FileNumber = -1;
		private cConfiguration UC;
		private Form1Main ParentForm;
		/// <summary>
		/// Set when the user declines to continue or when a value form is missing. Go never clears
		/// it.
		/// </summary>
		private bool ErrorsDetected;

		private string lctrancode = "";
		private string lcpipe = "";
		private string lcvalue = "";
		private string lcidno = "";
		private string lcpipeform = "";

		/// <summary>
		/// Working values for the row being checked. They are fields rather than locals, so any
		/// that a row does not set keep the previous row's value. This happens to lcidno and the
		/// tax fields when no tbltemp1 row has the same tempmod.
		/// </summary>
		private int lnrecmod, lnrectran, lnlen, lnrecno, lnpage, lntaxtype, lntaxyear, lntaxmonth, lnnum, lnvar, i, lnpipecode, lndecimals;
		private string lcstring = "";
		private string lcdigit = "";
		private string lctmpval = "";
		private int LineNumber;

		public cStep01305(Form1Main parentform, cConfiguration uc)
		{
			UC = uc;
			ParentForm = parentform;
		}

		// Step 14
		public string Go(int fileNumber, ref string TextFile, UIErrSp FpS, string lcid)
		{
			FileNumber = fileNumber;
            // The step's tables are reinitialised before crserror and the others are taken from
            // the data set.
            App.InitStep01305DataSet();
            
            System.Data.DataTable crserror = App.Data.Step01305DataSet.Tables["crserror"];
			System.Data.DataTable crspipe = App.Data.Step01305DataSet.Tables["crspipe"];
			System.Data.DataTable crspipe2 = App.Data.Step01305DataSet.Tables["crspipe2"];
			
            System.Data.DataTable rsDt; 
			string strError = "";

            // Get pipecode data

            try
            {
				string strConn = UC.GetInternalDataBaseConnString();
                dataAccess.pw = ParentForm.PW;
				// A failure here or in the valcodes load is rethrown as a SystemException that
				// carries strError and the original message, so Go ends before any row is checked.
				rsDt = dataAccess.getDataSet("SELECT * FROM pipecodes", strConn, ref strError).Tables[0];
			}
			catch (Exception ex)
			{
				string errMSG = strError + "\n" + ex.Message + "\nProgram \"LoadTbls\" could not load Pipecodes DataTable";
				throw new System.SystemException(errMSG);
			}

			// Get valform data
			System.Data.DataTable rsDtvalform = null;
            strError = "";
			try
            {
				string strConn = UC.GetStaticInDataBaseConnString();
                dataAccess.pw = ParentForm.PW;
				System.Data.DataSet dstemp = dataAccess.getDataSet("SELECT * FROM valcodes", strConn, ref strError);
				rsDtvalform = dstemp.Tables[0];
                rsDtvalform.TableName = "valcodes";
            }
			catch (Exception ex)
			{
				string errMSG = strError + "\n" + ex.Message + "\nProgram \"cStep01305\" could not load valcode DataTable";
				throw new System.SystemException(errMSG);
			}

			// Iterate through tmppipe making sure that the length of the tmppipe value doesn't exceed the corresponding value on the limmits pipe tables.  If it does produc error report rpt_step13.05
			System.Data.DataTable tmppipe = App.Data.LoadTblsDataSet.Tables["tmppipe"];
			// crspipe is replaced by a copy of tmppipe taken before the loop. C250 joining deletes
			// rows from tmppipe, so this copy keeps the full original set for grouping.
			crspipe = tmppipe.Clone();
			foreach (System.Data.DataRow row in tmppipe.Rows)
			{
				crspipe.ImportRow(row);
			}

			// Y is adjusted inside the loop when earlier rows are deleted, so it keeps pointing at
			// the row being processed.
			for (int Y = 0; Y < tmppipe.Rows.Count; Y++)
			{
				ParentForm.DoProgressBar2(Y, tmppipe.Rows.Count);

				System.Data.DataRow row = tmppipe.Rows[Y];

				string uuPipeValue = row["cvalue"].ToString().Trim();
				lctrancode = row["ccode"].ToString();
				lnrecmod = App.VALInt(row["tempmod"]);
				lnrectran = App.VALInt(row["temptran"]);
				lcpipe = row["pipecode"].ToString().Trim();
				lcvalue = row["cvalue"].ToString().Trim();
				lnlen = row["cvalue"].ToString().Trim().Length;
				lnrecno = Y;
				LineNumber = App.VALInt(row["LineNumber"]);
				System.Data.DataTable tbltrinfo = App.Data.LoadTblsDataSet.Tables["tbltrinfo"];
				int iPage = 0;
				// The page comes from the first tbltrinfo row with the same tempmod and temptran.
				// It stays 0 if no row matches.
				foreach (System.Data.DataRow tmpRow in tbltrinfo.Rows)
				{
					int lnrec_mod = App.VALInt(tmpRow["tempmod"]);
					int lnrec_tran = App.VALInt(tmpRow["temptran"]);
					if (lnrec_mod == lnrecmod && lnrec_tran == lnrectran)
					{
						iPage = App.VALInt(tmpRow["ipage"]);
						break;
					}
				}

				// Rows whose trimmed value is empty get no checks at all.
				if (uuPipeValue != "")
				{
					// get id_no and tax_year from tmpdedit
					System.Data.DataTable tbltemp1 = App.Data.LoadTblsDataSet.Tables["tbltemp1"];
					foreach (System.Data.DataRow tmpRow in tbltemp1.Rows)
					{
						int lnrec_mod = App.VALInt(tmpRow["tempmod"]);
						if (lnrec_mod == lnrecmod)
						{
							lcidno = tmpRow["id_no"].ToString().Trim();
							lntaxtype = App.VALInt(tmpRow["modtype"].ToString());
							// modper is split into four characters from the left for the year and
							// two from the right for the month. For 201503 that gives 2015 and 3.
							lntaxyear = App.VALInt(App.Left(tmpRow["modper"].ToString(), 4));
							lntaxmonth = App.VALInt(App.Right(tmpRow["modper"].ToString(), 2));
							break;
						}
					}

					// test for pipe xref
					if (App.Left(lcpipe, 4) == "XREF")
					{
						lctmpval = "";
						for (i = 0; i < lcvalue.Length; i++)
						{
							// Keeps each character except a space that follows a kept space, which
							// collapses runs of spaces. "AB   123456" becomes "AB 123456".
							if (App.TPSSubstring(lcvalue, i, 1) != " " || (App.TPSSubstring(lcvalue, i, 1) == " " && App.Right(lctmpval, 1) != " "))
							{
								lctmpval = lctmpval + App.TPSSubstring(lcvalue, i, 1);
							}
						}
						lcvalue = lctmpval.Trim();
						lnlen = lcvalue.Length;
						row["cvalue"] = lcvalue;
						bool blnError = false;

						string[] textSplit = lcvalue.Split(' ');
						int arrLength = textSplit.Length;

						// The cleaned length decides how many space-separated parts are expected.
						// A length of 20 or more needs 3 parts, 13 to 19 and 7 to 9 need 2, and 10
						// to 12, 3 to 6 and 1 to 2 need 1. Each part must then pass
						// checkXRefItems. "AB 123456" has length 9 and two parts of lengths 2 and
						// 6, so it passes.
						if (lcvalue.Length >= 20)
						{
							if (arrLength != 3)
							{
								blnError = true;
							}
							else
							{
								if (!checkXRefItems(3, textSplit))
								{
									blnError = true;
								}
							}
						}
						else if (lcvalue.Length >= 17)
						{
							if (arrLength != 2)
							{
								blnError = true;
							}
							else
							{
								if (!checkXRefItems(2, textSplit))
								{
									blnError = true;
								}
							}
						}
						else if (lcvalue.Length >= 13)
						{
							if (arrLength != 2)
							{
								blnError = true;
							}
							else
							{
								if (!checkXRefItems(2, textSplit))
								{
									blnError = true;
								}
							}
						}
						else if (lcvalue.Length >= 10)
						{
							if (arrLength != 1)
							{
								blnError = true;
							}
							else
							{
								if (!checkXRefItems(1, textSplit))
								{
									blnError = true;
								}
							}
						}
						else if (lcvalue.Length >= 7 && lcvalue.Length <= 9)
						{
							if (arrLength != 2)
							{
								blnError = true;
							}
							else
							{
								if (!checkXRefItems(2, textSplit))
								{
									blnError = true;
								}
							}
						}
						else if (lcvalue.Length >= 3 && lcvalue.Length <= 6)
						{
							if (arrLength != 1)
							{
								blnError = true;
							}
							else
							{
								if (!checkXRefItems(1, textSplit))
								{
									blnError = true;
								}
							}
						}
						else if (lcvalue.Length >= 1 && lcvalue.Length <= 2)
						{
							if (arrLength != 1)
							{
								blnError = true;
							}
							else
							{
								if (!checkXRefItems(1, textSplit))
								{
									blnError = true;
								}
							}
						}

						if (blnError)
						{
							// Code 60 marks an XREF value whose part count or part lengths do not
							// fit. The row still goes on to the label checks below.
							crserror.Rows.Add(iPage, lctrancode, lnrecmod, lnrectran, lcpipe, lcvalue, 60, lcidno, lntaxtype, lntaxyear, lntaxmonth, LineNumber);
						}
					}

					bool bTestPipe = false;
					int PipeTestVal = 0;
					string sPipeTest = "";
					// The trimmed label must equal sLabel exactly. A miss is reported with code
					// 50, and no further checks run for the row.
					foreach (System.Data.DataRow tPipeRow in rsDt.Rows)
					{
						sPipeTest = tPipeRow["sLabel"].ToString();

                        if (sPipeTest == lcpipe)
						{
							bTestPipe = true;
							PipeTestVal = App.VALInt(tPipeRow["ValCD"]);
							break;
						}
					}

					if (!bTestPipe)
					{
						crserror.Rows.Add(iPage, lctrancode, lnrecmod, lnrectran, lcpipe, lcvalue, 50, lcidno, lntaxtype, lntaxyear, lntaxmonth, LineNumber);
					}
					else
					{
						// pipecode found in main pipe table, now look up its value form
						lnpipecode = PipeTestVal;

						bool bTestLabelForm = false;
						string sLabelForm = "";

						// The label's ValCD is looked up in valcodes to get its value form.
						foreach (System.Data.DataRow tRow in rsDtvalform.Rows)
						{
							if (App.VALInt(tRow["ValCD"]) == lnpipecode)
							{
								bTestLabelForm = true;
								sLabelForm = tRow["valform"].ToString();
								break;
							}
						}

						if (bTestLabelForm)
						{
							if (sLabelForm == "")
							{
								// An empty form means the value is not format-checked, so the loop
								// moves on to the next row.
								continue;
							}
							// we have the label, so determine the form
							lcpipeform = sLabelForm.Trim();
						}
						else
						{
							string errMsg = "There exists a label, " + lnpipecode.ToString() + ", in the label decode table that does not exist in the main decode table.  This must be corrected before continuing.  Please contact QUAMERA for assistance.";
							MessageBox.Show(UC.ParentHandle, errMsg, "Assistance Required", MessageBoxButtons.OK, MessageBoxIcon.Stop);
							ErrorsDetected = true;
							// A code found in pipecodes but absent from valcodes ends the whole
							// row loop. Errors already gathered are still reported, and Go returns
							// "Stop" whatever the user answers.
							break;
						}

						if (App.Left(lcpipeform, 1) == "I" || App.Left(lcpipeform, 1) == "C")
						{
							lnnum = App.VALInt(App.TPSSubstring(lcpipeform, 1));
						}
						else if (App.Left(lcpipeform, 1) == "N")
						{
							lnnum = App.VALInt(App.TPSSubstring(lcpipeform, 1, lcpipeform.IndexOf(".")+1 - 2));
						}
						else if (lcpipeform == "MY")
						{
							lnnum = 6;
						}
						else if (lcpipeform == "D")
						{
							lnnum = 8;
						}
						else
						{
							lnnum = 0;
						}

						// test for 0 for O, missing minus sign, 1 for L and I, 2 for Z, and comma usage issues
						if (App.Left(lcpipeform, 1) == "N" || App.Left(lcpipeform, 1) == "I" || App.Left(lcpipeform, 1) == "D")
						{
							lctmpval = lcvalue.Replace('O', '0');
							lctmpval = lctmpval.Replace('L', '1');
							lctmpval = lctmpval.Replace('I', '1');
							lctmpval = lctmpval.Replace('Z', '2');
							lctmpval = lctmpval.Replace('S', '5');
                            lctmpval = lctmpval.Replace('Q', '0');
                            lctmpval = lctmpval.Replace('G', '6');
                            lctmpval = lctmpval.Replace(",", "");
							lctmpval = lctmpval.Replace(" ", "");
							if (lctmpval != lcvalue)
							{
								row["cvalue"] = lctmpval.Trim();
								lcvalue = lctmpval.Trim();
								lnlen = lcvalue.Length;
							}
						}

						//10
						if (lnlen > lnnum)
						{
                            crserror.Rows.Add(iPage, lctrancode, lnrecmod, lnrectran, lcpipe, lcvalue, 10, lcidno, lntaxtype, lntaxyear, lntaxmonth, LineNumber);
						}

						//12-29-15  250 case is actually a pain; 
						//should just alter record input to 250 rather than sort pipes and concatenate into 250
						//Text fits total record; splitting to pipes
						//is redundant; string limit was overlooked
						//string must be shorter so all stored in record at the end
						if (lcpipeform == "C250")
						{
							// For a C250 label, the snapshot rows with the same tempmod, temptran
							// and label are counted. Joining happens only when there are at least
							// two.
							lcstring = "";
							lnvar = 0;
							foreach (System.Data.DataRow rowPipe in crspipe.Rows)
							{
								if (App.VALInt(rowPipe["tempmod"]) == lnrecmod && App.VALInt(rowPipe["temptran"]) == lnrectran && rowPipe["pipecode"].ToString().Trim() == lcpipe)
								{
									// lnvar is reset above, so it counts only this value's group.
									lnvar = lnvar + 1;
								}
							}

							if (lnvar > 1)
							{
								crspipe2.Clear();
								foreach (System.Data.DataRow rowPipe in crspipe.Rows)
								{
									if (App.VALInt(rowPipe["tempmod"]) == lnrecmod && App.VALInt(rowPipe["temptran"]) == lnrectran && rowPipe["pipecode"].ToString().Trim() == lcpipe)
									{
										// put into a string in the increasing level order
										crspipe2.ImportRow(rowPipe);
									}
								}

                                // crspipe2 is cleared before each group is imported, so only
                                // this group's rows are joined.
                                foreach (System.Data.DataRow rowPipe in crspipe2.Rows)
								{
									// Each part is followed by a space, so parts "AB" and "CD"
									// give "AB CD " before the cut to 250 characters.
									lcstring = lcstring + rowPipe["cvalue"].ToString().Trim() + " ";
								}

                                if (lcstring.Length > 250)
								{
									lcstring = App.Left(lcstring, 250);
								}

								// The joined text goes into the current row. lcvalue and lnlen are
								// left unchanged, so the checks below still see this row's own
								// value.
								row["cvalue"] = (lcstring);

								// Every other row of the group is deleted from tmppipe.
								// AcceptChanges removes the row from the collection at once, so U
								// steps back to re-examine the same index. Y is lowered when the
								// removed row lay before it. Later rows of the group are therefore
								// never visited by the outer loop.
								for (int U = 0; U < tmppipe.Rows.Count; U++)
								{
									System.Data.DataRow rowPipe = tmppipe.Rows[U];
									if (App.VALInt(rowPipe["tempmod"]) == lnrecmod && App.VALInt(rowPipe["temptran"]) == lnrectran && rowPipe["pipecode"].ToString().Trim() == lcpipe)
									{
										if (U != Y)
										{
											rowPipe.Delete();
											tmppipe.AcceptChanges();
											if (U < Y)
											{
												Y--;
											}
											U--;
										}
									}
								}
							}
						}

						//13
						if (App.Left(lcpipeform, 1) == "I")
						{
							for (i = 0; i < lnlen; i++)
							{
								lcdigit = App.TPSSubstring(lcvalue, i, 1);
								if (!App.IsNumeric(lcdigit))
								{
                                    crserror.Rows.Add(iPage, lctrancode, lnrecmod, lnrectran, lcpipe, lcvalue.Trim(), 20, lcidno, lntaxtype, lntaxyear, lntaxmonth, LineNumber);
									break;
								}
							}
						}

						// Labels 5023 and 5075 get the same letter replacement as above, without
						// removing commas or spaces, and then the same code 20 digit check.
						if (lnpipecode == 5023 || lnpipecode == 5075)
						{
							lctmpval = lcvalue.Replace('O', '0');
							lctmpval = lctmpval.Replace('L', '1');
							lctmpval = lctmpval.Replace('I', '1');
							lctmpval = lctmpval.Replace('Z', '2');
							lctmpval = lctmpval.Replace('S', '5');
                            lctmpval = lctmpval.Replace('Q', '0');
                            lctmpval = lctmpval.Replace('G', '6');
							if (lctmpval != lcvalue)
							{
								row["cvalue"] = lctmpval;
								lcvalue = lctmpval.Trim();
								lnlen = lcvalue.Length;
							}
							for (i = 0; i < lnlen; i++)
							{
								lcdigit = App.TPSSubstring(lcvalue, i, 1);
								if (!App.IsNumeric(lcdigit))
								{
                                    crserror.Rows.Add(iPage, lctrancode, lnrecmod, lnrectran, lcpipe, lcvalue, 20, lcidno, lntaxtype, lntaxyear, lntaxmonth, LineNumber);
									break;
								}
							}
						}

						//13
						if (App.Left(lcpipeform, 1) == "N")
						{
							// N forms allow digits, '.', '-' and ','. Any other character gives
							// code 30, reported once per value.
							for (i = 0; i < lnlen; i++)
							{
								lcdigit = App.TPSSubstring(lcvalue, i, 1);
								if (!App.IsNumeric(lcdigit) && lcdigit != "." && lcdigit != "-" && lcdigit != ",")
								{
                                    crserror.Rows.Add(iPage, lctrancode, lnrecmod, lnrectran, lcpipe, lcvalue, 30, lcidno, lntaxtype, lntaxyear, lntaxmonth, LineNumber);
									break;
								}
							}

							// The allowed decimal count is the text after the dot in the form, so
							// "N10.2" gives 2.
							lndecimals = App.VALInt(App.TPSSubstring(lcpipeform, lcpipeform.IndexOf(".") + 1));

							if (lndecimals == 0)
							{
								// When no decimals are allowed, any dot in the value is code 40.
								if (lcvalue.IndexOf(".") > -1)
								{
                                    crserror.Rows.Add(iPage, lctrancode, lnrecmod, lnrectran, lcpipe, lcvalue, 40, lcidno, lntaxtype, lntaxyear, lntaxmonth, LineNumber);
								}
							}
							else
							{
								// Otherwise exactly two characters must follow the dot, or three
								// when the value ends in '-'. "12.50" passes as 5 - 3 = 2, and
								// "12.50-" passes as 6 - 3 = 3. A value without a dot is counted
								// from the start, so only a two-character value passes.
								if (App.Right(lcvalue, 1) != "-")
								{
									if (lnlen - App.VALInt(lcvalue.IndexOf(".") + 1) != 2)
									{
                                        crserror.Rows.Add(iPage, lctrancode, lnrecmod, lnrectran, lcpipe, lcvalue, 40, lcidno, lntaxtype, lntaxyear, lntaxmonth, LineNumber);
									}
								}
								else
								{
									if (lnlen - App.VALInt(lcvalue.IndexOf(".") + 1) != 3)
									{
                                        crserror.Rows.Add(iPage, lctrancode, lnrecmod, lnrectran, lcpipe, lcvalue, 40, lcidno, lntaxtype, lntaxyear, lntaxmonth, LineNumber);
									}
								}
							}
						}
					}
				}
			}

			// Handle errors found
			if (crserror.Rows.Count > 0)
			{
				// Each error row is copied into crsError for the report and sent to the error
				// panel with a message built from its code and fields.
				System.Data.DataTable crsError = crserror.Clone();
				crsError.TableName = "crsError";
				string lctext;
				int YY;
				foreach (System.Data.DataRow row in crserror.Rows)
				{
					crsError.ImportRow(row);
					lctext = "";
					string lcerrorcd = row["errcode"].ToString();
					switch (lcerrorcd)
					{
						case "10":
							{
								lctext = "Error code: 10 - \"INCORRECT LENGTH\"";
								break;
							}
						case "20":
							{
								lctext = "Error code: 20 - \"NON-INTEGER IN INTEGER FIELD\"";
								break;
							}
						case "30":
							{
								lctext = "Error code: 30 - \"NON-NUMBER OR '.' IN NUMBER FIELD\"";
								break;
							}
						case "40":
							{
								lctext = "Error code: 40 - \"TOO MANY DIGITS AFTER '.' IN NUMBER FIELD\"";
								break;
							}
						case "50":
							{
								lctext = "Error code: 50 - \"UNKNOWN LABEL - CONTACT QUAMERA IF SCANNED CORRECTLY\"";
								break;
							}
						case "60":
							{
								lctext = "Error code: 60 - \"UNKNOWN XREF FORMAT\"";
								break;
							}
						default:
							{
								lctext = "";
								break;
							}
					}
					string newTxt = " \"" + row["cvalue"].ToString() + " \",  Page " + row["pageno"].ToString() + ", Tran Code " + row["trancode"].ToString() + ", Module " + row["rec_mod"].ToString() + ", Transaction " + row["rec_tran"].ToString() + ", PipeCode " + row["pipecode"].ToString() + ", ID " + row["idno"].ToString() + ", TaxType " + row["taxtype"].ToString() + ", Year " + row["taxyear"].ToString() + ", Mounth " + row["taxmonth"].ToString() + ", Error Code " + row["errcode"].ToString();
					lctext = lctext + newTxt;
					// LineNumber is lowered by one before it is passed to ErrSet.
					YY = App.VALInt(row["LineNumber"]) - 1;
					FpS.ErrSet(UIErrSp.ErrTag.ErrTag_TransactionFormatError, lctext, YY, 0, fileNumber + 1, (int)row["pageno"]);
					// The status string is refreshed per error only when there are fewer than 10
					// errors in all. The update after this block covers the other cases.
					if (crserror.Rows.Count < 10)
					{
						ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp14Step01305, App.Data.ErrorDataSet);
					}
				}

				DataSet errorDataSet = new DataSet("step01305");
				errorDataSet.Tables.Add(crsError);
				ShowStep1305ErrorReport(errorDataSet);

                // Yes leaves ErrorsDetected as it is, so processing continues unless the value
                // form check above already set it.
                DialogResult dlgResult = MessageBox.Show(UC.ParentHandle, "The errors should be corrected.  However, you may continue with processing if desired.  Press the YES button to continue or the NO button to abort.", "Ignore Errors?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

				if (dlgResult == DialogResult.No)
				{
					ErrorsDetected = true;
				}
			}

			ParentForm.UserStatusString = FpS.Update(ParentForm.lcid, UIErrSp.ErrGrp.Grp14Step01305, App.Data.ErrorDataSet);

            if (ErrorsDetected)
            {
				return "Stop";
			}
			else
			{
				return "OK";
			}
		}

		/// <summary>
		/// Checks only the first items parts. Each must be 2, 6, 10, 11 or 12 characters long, and
		/// the first part that is not makes the result false. With parts "AB" and "1234567", the
		/// second part has length 7 and fails.
		/// </summary>
		private bool checkXRefItems(int items, string[] data)
		{
			bool bGood = true;

			for (int k = 0; k < items; k++)
			{
				bGood = App.InList<int>(data[k].Length, new int[] { 2, 6, 10, 11, 12 });
				if (!bGood)
				{
					break;
				}
			}

			return bGood;
		}

		private void ShowStep1305ErrorReport(DataSet ds)
		{
			App.Reports.Add(new Report(ParentForm, ds, "Reports\\rpt_01305.rpt", "Errors In Formatting Transaction Information", UIErrSp.ErrGrp.Grp14Step01305));
		}

		/// <summary>
		/// Collects, in table order, the indexes of rows whose untrimmed pipecode is exactly "AO".
		/// </summary>
		private ArrayList GetIdexesofAO(DataTable dt)
		{
			int i = 0;
			ArrayList Idaos = new ArrayList();

			for (i = 0; i < dt.Rows.Count; i++)
			{
				if (dt.Rows[i]["pipecode"].ToString() == "AO")
				{
					Idaos.Add(i);
				}
			}

			return Idaos;
		}
	}
}
