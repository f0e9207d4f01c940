using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Data;

namespace Frm顧客抽出一覧
{
    public partial class mFrm顧客抽出一覧 : System.Windows.Forms.Form
    {
        private bool FncKMFPc_Update_main()
        {
            bool FncKMFPc_Update_main = true;
            int i;
            int intCnt;
            long lngCD;
            object[] objKEY = new object[1];
            intCnt = Mod顧客抽出一覧_Main.gDBTable.Rows.Count - 1;
            for (i = Mod顧客抽出一覧_Main.gdtbKMFP.Rows.Count - 1; i >= 0; i -= 1)
            {
                var row = Mod顧客抽出一覧_Main.gdtbKMFP.Rows[i];
                row["ZENPOINT"] = 0;
            }

            for (i = 0; i <= intCnt; i++)
            {
                if (Conversions.ToBoolean(dgvBody.Rows[i].Cells["対象"].Value) == true)
                {
                    lngCD = Conversions.ToLong(dgvBody.Rows[i].Cells["CCD"].Value);
                    objKEY[0] = lngCD;
                    var row = Mod顧客抽出一覧_Main.gdtbKMFP.Rows.Find(objKEY);
                    if (row is null)
                        continue;
                    row["ZENPOINT"] = Conversions.ToInteger(row["POINT"]);
                    row["POINT"] = 0;
                }
            }

            intCnt = Mod顧客抽出一覧_Main.gdtbKMFP.Rows.Count - 1;
            var obj = Mod顧客抽出一覧_Main.gobjKMF配列;
            obj.SubKMF配列_Clear_顧客前POINT();
            obj.SubKMF配列_ReDim_顧客前POINT(intCnt);
            for (i = 0; i <= intCnt; i++)
            {
                var row = Mod顧客抽出一覧_Main.gdtbKMFP.Rows[i];
                obj.mintKAISYA[i] = Mod顧客抽出一覧_Main.gintIni会社;
                obj.mlngCCD[i] = Conversions.ToLong(row["CCD"]);
                obj.mintPOINT[i] = Conversions.ToInteger(row["POINT"]);
                obj.mintZENPOINT[i] = Conversions.ToInteger(row["ZENPOINT"]);
                obj.mintHENDATE[i] = Conversions.ToInteger(Strings.Format(DateAndTime.Now, "yyyyMMdd"));
                obj.mintKOSDATE[i] = Conversions.ToInteger(Strings.Format(DateAndTime.Now, "yyyyMMdd"));
                obj.mintKOSTIME[i] = Conversions.ToInteger(Strings.Format(DateAndTime.Now, "HHmmss"));
                obj.mintTNMTNO[i] = Mod顧客抽出一覧_Main.gintIni端末;
                obj.mstrPGMID[i] = "H1003MT";
            }

            Mod顧客抽出一覧_Main.gtrnOracle = Mod顧客抽出一覧_Main.gcnnMate.BeginTransaction();
            Mod顧客抽出一覧_Main.gobjKMF配列.mtrnOracle = Mod顧客抽出一覧_Main.gtrnOracle;
            obj.gintMax = intCnt + 1;
            if (obj.FncKMF_UpDate配列_顧客前POINT() == true)
            {
                Mod顧客抽出一覧_Main.gtrnOracle.Commit();
            }
            else
            {
                FncKMFPc_Update_main = false;
            }

            obj = null;
            return FncKMFPc_Update_main;
        }

        private void sub定義ＣＳＶ書出処理()
        {
            bool fl共通TS = false;
            int intRtn;
            bool fl_ret = true;

            fl共通TS = false;

            var objCommDB = Mod顧客抽出一覧_Main.gobjCommDB;
            objCommDB.mstrCSV_Write_Title = "顧客抽出リストＣＳＶ書出し";
            if (Mod顧客抽出一覧_Main.gintIniCSV_WRITE_Last == 1)
            {
                objCommDB.mstrCSV_Write_Path = Mod顧客抽出一覧_Main.gstrIniCSV_WRITE_PATHLast;
            }
            else
            {
                objCommDB.mstrCSV_Write_Path = Mod顧客抽出一覧_Main.gstrIniCSV_WRITE_PATH;
            }

            objCommDB.mstrCSV_Write_Name = "顧客抽出リスト.csv";
            objCommDB.mstrCSV_Write_Filter = "CSVファイル(*.csv)|*.CSV";
            objCommDB.mstrCSV_Write_Filter_Chk = ".CSV";

            if (objCommDB.gintSYS_TYPE == 1 & objCommDB.gint社内TS == 0)
            {
                var strT = "ファイルを " + Strings.Replace(Mod顧客抽出一覧_Main.gstrIniCSV_WRITE_PATH, @"\\tsclient\", "") + " に書き出します。\r\n\r\n";
                var result = MessageBox.Show(strT, "確認", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    objCommDB.gint社内TS = 2;
                    fl共通TS = true;
                    objCommDB.mstrCSV_Write_Path = objCommDB.mstrSYSTEM_DIR + @"\MATE_DATA";
                }
                else
                {
                    if (objCommDB.FncGET_MSG(21, 21) == true)
                        CntFP.mcntFPstrMsg = objCommDB.mstrMsg_1;
                    CntFP.cntsubFP_Disp(5);
                    return;
                }
            }

            objCommDB = null;

            Mod顧客抽出一覧_Main.gobjCommDB.pfcCSV_Write_Main();
            intRtn = Mod顧客抽出一覧_Main.gobjCommDB.mintCSV_Write_Status;
            if (intRtn == 0)
            {
                Mod顧客抽出一覧_Main.gobjCommDB.FncGET_MSG(26, 0);
                CntFP.mcntFPstrMsg = Mod顧客抽出一覧_Main.gobjCommDB.mstrMsg_1;
                CntFP.cntsubFP_Disp(5);

                Sub定義内容_Get();
                fl_ret = Fnc顧客抽出_Teigi_Main() && fncCSV_Write_Head定義();
                if (fl_ret)
                {
                    fl_ret = fncCSV_Write_Item定義();
                }
                if (fl_ret)
                {
                    if (fl共通TS == true)
                    {
                        FncRdp_File_Copy();
                    }
                    Mod顧客抽出一覧_Main.gobjCommDB.psbログ出力("H1003MT,顧客抽出リストcsv出力 ,担当者 : " + Strings.Format(Mod顧客抽出一覧_Main.glngIni担当者, "000000000000"));
                    Mod顧客抽出一覧_Main.gobjCommDB.FncGET_MSG(27, 0);
                    CntFP.mcntFPstrMsg = Mod顧客抽出一覧_Main.gobjCommDB.mstrMsg_1;
                    CntFP.cntsubFP_Disp(5);
                    Mod顧客抽出一覧_Main.gstrIniCSV_WRITE_PATHLast = Mod顧客抽出一覧_Main.gobjCommDB.mstrCSV_Write_Path;
                }
                else
                {
                    Mod顧客抽出一覧_Main.gobjCommDB.FncGET_MSG(20, 0);
                    CntFP.mcntFPstrMsg = Mod顧客抽出一覧_Main.gobjCommDB.mstrMsg_1;
                    CntFP.cntsubFP_Disp(5);
                }
            }
            else if (intRtn == 1)
            {
                Mod顧客抽出一覧_Main.gobjCommDB.FncGET_MSG(21, 0);
                Interaction.MsgBox("ＣＳＶ書込み　" + Mod顧客抽出一覧_Main.gobjCommDB.mstrMsg_1, MsgBoxStyle.OkOnly, "キャンセル");
            }
            else if (intRtn == 2)
            {
                Mod顧客抽出一覧_Main.gobjCommDB.FncGET_MSG(23, 0);
                Interaction.MsgBox("ＣＳＶ書込み　" + Mod顧客抽出一覧_Main.gobjCommDB.mstrMsg_1, MsgBoxStyle.OkOnly, "エラー");
            }
            else
            {
                Mod顧客抽出一覧_Main.gobjCommDB.FncGET_MSG(20, 0);
                Interaction.MsgBox("ＣＳＶ書込み　" + Mod顧客抽出一覧_Main.gobjCommDB.mstrMsg_1, MsgBoxStyle.OkOnly, "エラー");
            }

            objCommDB = Mod顧客抽出一覧_Main.gobjCommDB;
            if (fl共通TS == true)
            {
                objCommDB.gint社内TS = 0;
            }

            objCommDB = null;
            fl共通TS = false;
            Mod顧客抽出一覧_Main.gdtbTeigiCSV.Reset();
        }

        private bool fncCSV_Write_Head定義()
        {
            bool fncCSV_Write_Head定義 = default;
            string strBuf;
            strBuf = "顧客抽出リスト\r\n";
            if (Mod顧客抽出一覧_Main.gobjCommDB.pfcCSV_Write_Item("H1003MT", false, strBuf) == true)
            {
                if (fncCSV_Write_Title定義())
                {
                    fncCSV_Write_Head定義 = true;
                }
                else
                {
                    Mod顧客抽出一覧_Main.gobjCommDB.FncGET_MSG(20, 0);
                    Interaction.MsgBox("ＣＳＶ書込み　" + Mod顧客抽出一覧_Main.gobjCommDB.mstrMsg_1, MsgBoxStyle.OkOnly, "エラー");
                    fncCSV_Write_Head定義 = false;
                }
            }

            return fncCSV_Write_Head定義;
        }

        private bool fncCSV_Write_Title定義()
        {
            bool fncCSV_Write_Title定義 = true;
            string strBuf;
            strBuf = Mod顧客抽出一覧_Main.gstrCSVTitle定義;
            if (Mod顧客抽出一覧_Main.gobjCommDB.pfcCSV_Write_Item("H1003MT", true, strBuf) == true)
            {
                fncCSV_Write_Title定義 = true;
            }
            else
            {
                Mod顧客抽出一覧_Main.gobjCommDB.FncGET_MSG(20, 0);
                Interaction.MsgBox("ＣＳＶ書込み" + Mod顧客抽出一覧_Main.gobjCommDB.mstrMsg_1, MsgBoxStyle.OkOnly, "エラー");
                fncCSV_Write_Title定義 = false;
            }

            return fncCSV_Write_Title定義;
        }

        private bool fncCSV_Write_Item定義()
        {
            bool fncCSV_Write_Item定義 = true;
            int intCnt = default, j;
            DataRow objDBRow;
            string strKey, strData;
            var sbdTemp = new System.Text.StringBuilder();
            string strBuf = "";
            CntFP.mcntFPintPbar[0] = Mod顧客抽出一覧_Main.gdtbTeigiCSV.Rows.Count;
            CntFP.mcntFPintPbar[1] = intCnt;
            for (intCnt = 0; intCnt <= Mod顧客抽出一覧_Main.gdtbTeigiCSV.Rows.Count - 1; intCnt++)
            {
                CntFP.mcntFPintPbar[1] = intCnt + 1;
                CntFP.cntsubFP_Disp(6);
                CntFP.Refresh();
                objDBRow = Mod顧客抽出一覧_Main.gdtbTeigiCSV.Rows[intCnt];
                strBuf = "";
                for (j = 1; j <= Mod顧客抽出一覧_Main.gintMax_colam; j++)
                {
                    strKey = "DATA" + Strings.Format(j, "00");
                    if (j == Mod顧客抽出一覧_Main.gintCCD_JAN_Pos)
                    {
                        var objJAN = Mod顧客抽出一覧_Main.gobjJAN;
                        objJAN.mlngInJAN = Mod顧客抽出一覧_Main.gintDM_Top * 10000000000L + Conversions.ToLong(objDBRow[strKey]);
                        if (objJAN.fncＪＡＮ_Chk_Add() == true)
                        {
                            strBuf = strBuf + Strings.Format(objJAN.mlngOutJAN, "0000000000000") + ",";
                        }
                        else
                        {
                            strBuf += ",";
                        }

                        objJAN = null;
                    }
                    else
                    {
                        strData = Strings.Replace(Conversions.ToString(objDBRow[strKey]), "\r\n", "").ToString();
                        if (Strings.InStr(strData, ",") > 0 | Strings.InStr(strData, "\"") > 0)
                        {
                            strData = "\"" + Strings.Replace(strData, "\"", "\"\"") + "\"";
                        }

                        strBuf = strBuf + strData + ",";
                    }
                }

                sbdTemp.Append(strBuf);
                if (intCnt != Mod顧客抽出一覧_Main.gdtbTeigiCSV.Rows.Count - 1)
                {
                    sbdTemp.Append("\r\n");
                }
            }

            if (Mod顧客抽出一覧_Main.gobjCommDB.pfcCSV_Write_Item("H1003MT", true, sbdTemp.ToString()) == false)
            {
                Mod顧客抽出一覧_Main.gobjCommDB.FncGET_MSG(20, 0);
                Interaction.MsgBox("ＣＳＶ書込み　" + Mod顧客抽出一覧_Main.gobjCommDB.mstrMsg_1, MsgBoxStyle.OkOnly, "エラー");
                fncCSV_Write_Item定義 = false;
            }

            return fncCSV_Write_Item定義;
        }

        private void Sub定義内容_Get()
        {
            bool blnFlag;
            int i, j;
            string strKey;
            Mod顧客抽出一覧_Main.gstrCSVTitle定義 = "";
            Mod顧客抽出一覧_Main.gstrSQLItem定義 = "";
            Mod顧客抽出一覧_Main.gintCCD_JAN_Pos = 0;
            for (i = 1; i <= Mod顧客抽出一覧_Main.gintMax_colam; i++)
            {
                strKey = "DATA" + Strings.Format(i, "00");
                blnFlag = false;
                for (j = 2; j <= Mod顧客抽出一覧_Main.gintMAXCol; j++)
                {
                    if (Conversions.ToInteger(Mod顧客抽出一覧_Main.gtxtC[j].Text) == i)
                    {
                        Mod顧客抽出一覧_Main.gstrCSVTitle定義 = Mod顧客抽出一覧_Main.gstrCSVTitle定義 + Strings.Trim(Mod顧客抽出一覧_Main.gudt項目Data[j].strName) + ",";
                        switch (j)
                        {
                            case 4:
                            case 5:
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                            case 10:
                            case 11:
                            case 12:
                            case 13:
                            case 14:
                            case 51:
                            case 56:
                            case 57:
                            case 60:
                            case 70:
                            case 71:
                            case 76:
                            case 77:
                            case 78:
                            case 79:
                            case 80:
                                {
                                    Mod顧客抽出一覧_Main.gstrSQLItem定義 = Mod顧客抽出一覧_Main.gstrSQLItem定義 + ",Coalesce(" + Strings.Trim(Mod顧客抽出一覧_Main.gudt項目Data[j].strColamNM) + ",' ' ) AS " + strKey;
                                    break;
                                }

                            case 83:
                                {
                                    Mod顧客抽出一覧_Main.gstrSQLItem定義 = Mod顧客抽出一覧_Main.gstrSQLItem定義 + ",Coalesce(" + Strings.Trim(Mod顧客抽出一覧_Main.gudt項目Data[j].strColamNM) + ",0 ) AS " + strKey;
                                    Mod顧客抽出一覧_Main.gintCCD_JAN_Pos = i;
                                    break;
                                }

                            default:
                                {
                                    Mod顧客抽出一覧_Main.gstrSQLItem定義 = Mod顧客抽出一覧_Main.gstrSQLItem定義 + ",Coalesce(" + Strings.Trim(Mod顧客抽出一覧_Main.gudt項目Data[j].strColamNM) + ",0 ) AS " + strKey;
                                    break;
                                }
                        }

                        blnFlag = true;
                        break;
                    }
                }

                if (blnFlag == false)
                {
                    Mod顧客抽出一覧_Main.gstrCSVTitle定義 += ",";
                    Mod顧客抽出一覧_Main.gstrSQLItem定義 = Mod顧客抽出一覧_Main.gstrSQLItem定義 + ",' ' AS " + strKey;
                }
            }
        }

        private bool Fnc顧客抽出_Teigi_Main()
        {
            int i, intCNT;
            bool fl_Ret = true;
            intCNT = Mod顧客抽出一覧_Main.gDBTable.Rows.Count - 1;
            Mod顧客抽出一覧_Main.glngKMF_Teigi = new long[intCNT + 1];
            Mod顧客抽出一覧_Main.gintKMF_Max_Teigi = 0;
            for (i = 0; i <= intCNT; i++)
            {
                if (Conversions.ToBoolean(dgvBody.Rows[i].Cells["対象"].Value) == true)
                {
                    Mod顧客抽出一覧_Main.glngKMF_Teigi[Mod顧客抽出一覧_Main.gintKMF_Max_Teigi] = Conversions.ToLong(dgvBody.Rows[i].Cells["CCD"].Value);
                    Mod顧客抽出一覧_Main.gintKMF_Max_Teigi = Mod顧客抽出一覧_Main.gintKMF_Max_Teigi + 1;
                }
            }

            Mod顧客抽出一覧_Main.gdtbTeigiCSV.Clear();
            if (Mod顧客抽出一覧_Main.gintKMF_Max_Teigi > 1000)
            {
                fl_Ret = Fnc顧客複数抽出_Teigi();
            }
            else
            {
                fl_Ret = Fnc顧客抽出_Teigi(0, Mod顧客抽出一覧_Main.gintKMF_Max_Teigi - 1);
            }

            if (fl_Ret == true)
            {
                var v = Mod顧客抽出一覧_Main.gdtbTeigiCSV.DefaultView;
                var dt = Mod顧客抽出一覧_Main.gdtbTeigiCSV.Clone();
                v.Sort = "CD";
                foreach (DataRowView drv in v)
                {
                    dt.ImportRow(drv.Row);
                }

                Mod顧客抽出一覧_Main.gdtbTeigiCSV.Clear();
                Mod顧客抽出一覧_Main.gdtbTeigiCSV = dt;
            }

            return fl_Ret;
        }

        private bool Fnc顧客複数抽出_Teigi()
        {
            bool Fnc顧客複数抽出_Teigi = true;
            int intLoop;
            int i, j, intMax;
            intMax = (int)Math.Round(Conversion.Int((Mod顧客抽出一覧_Main.gintKMF_Max_Teigi - 1) / 1000.0));
            CntFP.mcntFPintPbar[0] = intMax;
            CntFP.mcntFPintPbar[1] = 0;
            CntFP.cntsubFP_Disp(6);
            for (intLoop = 0; intLoop <= intMax; intLoop++)
            {
                CntFP.mcntFPintPbar[1] = intLoop;
                CntFP.cntsubFP_Disp(6);
                if (intLoop == intMax)
                {
                    i = intLoop * 1000;
                    j = Mod顧客抽出一覧_Main.gintKMF_Max_Teigi - 1;
                    if (Fnc顧客抽出_Teigi(i, j) == false)
                    {
                        Fnc顧客複数抽出_Teigi = false;
                        break;
                    }
                }
                else
                {
                    i = intLoop * 1000;
                    j = intLoop * 1000 + 999;
                    if (Fnc顧客抽出_Teigi(i, j) == false)
                    {
                        Fnc顧客複数抽出_Teigi = false;
                        break;
                    }
                }
            }

            return Fnc顧客複数抽出_Teigi;
        }

        private bool Fnc顧客抽出_Teigi(int intStart, int intEnd)
        {
            bool blnFlag;
            int i;
            string strWhere;
            string strSQL;
            string strSQLItem;
            string strWK = "";
            blnFlag = true;
            strWK = "";
            for (i = intStart; i <= intEnd; i++)
            {
                if (blnFlag)
                {
                    strWK = strWK + " CD = " + Strings.Format(Mod顧客抽出一覧_Main.glngKMF_Teigi[i], "0") + " ";
                    blnFlag = false;
                }
                else
                {
                    strWK = strWK + "OR CD = " + Strings.Format(Mod顧客抽出一覧_Main.glngKMF_Teigi[i], "0") + " ";
                }
            }

            strWhere = strWK;
            strSQLItem = Mod顧客抽出一覧_Main.gstrSQLItem定義;
            strSQL = "";
            strSQL += " SELECT ";
            strSQL += "   COALESCE(CD      , 0   ) as CD ";

            strSQL += strSQLItem;
            strSQL += " FROM KMF ";
            strSQL = strSQL + "  WHERE KAISYA  = " + Conversions.ToString(Mod顧客抽出一覧_Main.gintIni会社);
            strSQL += "   AND  DELDATE = 0 ";
            strSQL = strSQL + "   AND ( " + strWhere + ")";
            return FncSQL_EXEC_Teigi("H1003MT", strSQL);
        }

        public bool FncSQL_EXEC_Teigi(string strPROGID, string strSQL)
        {
            bool FncSQL_EXEC_Teigi = false;
            Oracle.DataAccess.Client.OracleDataReader MyOraDataReader;
            try
            {
                Oracle.DataAccess.Client.OracleCommand cmd = Mod顧客抽出一覧_Main.gcmdMate;
                cmd.CommandText = strSQL;
                cmd.Connection = Mod顧客抽出一覧_Main.gcnnMate;
                cmd = null;
                MyOraDataReader = Mod顧客抽出一覧_Main.gcmdMate.ExecuteReader();

                // DataTableにデータを取り込む
                Mod顧客抽出一覧_Main.gdtbTeigiCSV.Load(MyOraDataReader, LoadOption.PreserveChanges);
                FncSQL_EXEC_Teigi = true;
            }
            catch (Exception e)
            {
                ProjectData.SetProjectError(e);
                Mod顧客抽出一覧_Main.gobjCommDB.psbログ出力ERR(strPROGID, strSQL);
                ProjectData.ClearProjectError();
            }

            return FncSQL_EXEC_Teigi;
        }

        private bool Fnc顧客複数抽出_main()
        {
            bool Fnc顧客複数抽出 = true;
            int intLoop;
            int i, j, intMax;
            string strSQL;
            Mod顧客抽出一覧_Main.gDBTable.Clear();
            intMax = (int)Math.Round(Conversion.Int((mintKMF_Max - 1) / 1000.0));
            CntFP.mcntFPintPbar[0] = intMax;
            CntFP.mcntFPintPbar[1] = 0;
            CntFP.cntsubFP_Disp(6);
            for (intLoop = 0; intLoop <= intMax; intLoop++)
            {
                CntFP.mcntFPintPbar[1] = intLoop;
                CntFP.cntsubFP_Disp(6);
                if (intLoop == intMax)
                {
                    i = intLoop * 1000;
                    j = mintKMF_Max - 1;
                    strSQL = FncMakeSQL_複数抽出(i, j);
                }
                else
                {
                    i = intLoop * 1000;
                    j = intLoop * 1000 + 999;
                    strSQL = FncMakeSQL_複数抽出(i, j);
                }

                if (FncSQL_EXEC_複数抽出("H1003MT", strSQL) == false)
                {
                    Fnc顧客複数抽出 = false;
                    return Fnc顧客複数抽出;
                }
            }

            CntFP.mcntFPintPbar[0] = 0;
            CntFP.mcntFPintPbar[1] = 0;
            CntFP.cntsubFP_Disp(6);
            Fnc複数抽出_表示();
            return Fnc顧客複数抽出;
        }

        public string FncMakeSQL_複数抽出(int intStart, int intEnd)
        {
            string FncMakeSQL_複数抽出 = "";
            bool blnFlag, blnFlag2;
            int i;
            string strWhere;
            string strSQL;
            string strWK = "";
            string strWK1 = "";
            blnFlag = true;
            blnFlag2 = true;
            strWK = "";
            for (i = intStart; i <= intEnd; i++)
            {
                if (blnFlag)
                {
                    strWK = strWK + " Y.CD = " + Strings.Format(mlngKMF[i], "0") + " ";
                    blnFlag = false;
                }
                else
                {
                    strWK = strWK + "OR Y.CD = " + Strings.Format(mlngKMF[i], "0") + " ";
                }
            }

            strWhere = strWK;
            strWK1 = "SELECT ";
            strWK1 += "1 AS SEL,\r\n";
            strWK1 += "NVL(K.CD , 0 ) AS CD ,\r\n";
            strWK1 += "NVL(K.DMFLG , 0 ) AS DMFLG_A ,\r\n";
            if (Mod顧客抽出一覧_Main.gblnCsvType)
            {
                strWK1 += "NVL(K.MAIL , ' ' ) AS CSV2 ,\r\n";
                strWK1 += "NVL(K.MAIL1 , ' ' ) AS CSV3 ,\r\n";
            }

            for (i = 0; i <= Mod顧客抽出一覧_Main.mudt項目情報.GetUpperBound(0); i++)
            {
                if (Mod顧客抽出一覧_Main.mudt項目情報[i].blnFlag == true)
                {
                    if (blnFlag2 == true)
                    {
                        blnFlag2 = false;
                    }
                    else
                    {
                        strWK1 += ",\r\n";
                    }

                    if (Strings.StrComp(Mod顧客抽出一覧_Main.mudt項目情報[i].strName, "誕生月", Constants.vbBinaryCompare) == 0)
                    {
                        strWK1 += "NVL(SUBSTR(NVL(K.TYMD, 0), 5, 2),";
                    }
                    else
                    {
                        strWK1 = strWK1 + "NVL(K." + Mod顧客抽出一覧_Main.mudt項目情報[i].strData + ",";
                    }

                    if (Mod顧客抽出一覧_Main.mudt項目情報[i].blnNum == true)
                    {
                        strWK1 += "0";
                    }
                    else
                    {
                        strWK1 += "' '";
                    }

                    strWK1 = strWK1 + ") AS " + Mod顧客抽出一覧_Main.mudt項目情報[i].strData;
                    if (Mod顧客抽出一覧_Main.gintUseNm2 == 1 & i == 2)
                    {
                        strWK1 += ", NVL(K.NM2 , ' ' ) AS NM2\r\n";
                    }
                }
            }

            strWK1 = strWK1 + "\r\n" + "FROM KMF K," + "\r\n";
            strWK1 = strWK1 + "  (SELECT NVL(Y.KAISYA,0) AS KAISYA," + "\r\n";
            strWK1 = strWK1 + "          NVL(Y.CD,    0) AS CD,    " + "\r\n";
            strWK1 = strWK1 + "          MIN(NVL(Y.CCD,0)) AS CCD  " + "\r\n";
            strWK1 = strWK1 + "   FROM KMF Y" + "\r\n";
            strWK1 = strWK1 + "   WHERE Y.KAISYA=" + Conversions.ToString(Mod顧客抽出一覧_Main.gintIni会社) + "\r\n";
            strWK1 = strWK1 + "  AND ( " + strWhere + " ) ";
            blnFlag2 = true;
            strWK1 = strWK1 + "   GROUP BY Y.KAISYA, Y.CD" + "\r\n";
            strWK1 = strWK1 + "  ) K1" + "\r\n";
            strWK1 = strWK1 + "WHERE ";
            strWK1 = strWK1 + "K.KAISYA=K1.KAISYA" + "\r\n";
            strWK1 = strWK1 + "  AND K.CD=K1.CD" + "\r\n";
            strWK1 = strWK1 + "  AND K.CCD=K1.CCD" + "\r\n";
            if (Mod顧客抽出一覧_Main.mudt項目情報[1].blnFlag == true)
            {
                strWK1 = strWK1 + "ORDER BY " + Mod顧客抽出一覧_Main.mudt項目情報[1].strData;
            }

            strSQL = strWK1;
            FncMakeSQL_複数抽出 = strSQL;
            return FncMakeSQL_複数抽出;
        }
    }
}
