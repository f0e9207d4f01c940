/*
 * Shared helpers for CSV output, message lookup and the log file. pfcCSV_Write_Main settles the
 * target file in mstrCSV_Write_File_Name, and pfcCSV_Write_Item opens that file on each call, so
 * the first must run and end with status 0 before the second is used. FncGET_MSG reads one text
 * from MSGMF into mstrMsg_1, using the connection held in Mod顧客抽出一覧_Main. Failures these methods
 * catch are logged through psbログ出力ERR and reported as a status or return value instead of being
 * thrown.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Oracle.DataAccess.Client;

namespace Frm顧客抽出一覧
{
    // 共通クラス: ＣＳＶ書出し、メッセージ、ログ
    public class ClsCommDB
    {
        public int gintSYS_TYPE;            // 1 = ターミナルサーバー
        public int gint社内TS;              // 2 = 書出し先を確認済み(ダイアログなし)
        public string mstrSYSTEM_DIR;
        public string mstrMsg_1;
        /// <summary>
        /// Filter_Chk must be the upper-case extension with its dot, such as ".CSV", because it is
        /// compared with the upper-cased Path.GetExtension of the chosen file.
        /// </summary>
        public string mstrCSV_Write_Title, mstrCSV_Write_Path, mstrCSV_Write_Name, mstrCSV_Write_Filter, mstrCSV_Write_Filter_Chk;
        public string mstrCSV_Write_File_Name;
        public int mintCSV_Write_Status;    // 0 選択、1 キャンセル、2 拡張子違い、9 エラー

        public void pfcCSV_Write_Main()
        {
            // Starts at 9, so an exception anywhere below leaves the error status.
            mintCSV_Write_Status = 9;
            try
            {
                if (gint社内TS == 2)
                {
                    mstrCSV_Write_File_Name = mstrCSV_Write_Path + @"\" + mstrCSV_Write_Name;
                    mintCSV_Write_Status = 0;
                    return;
                }

                using (var dlg = new SaveFileDialog())
                {
                    dlg.Title = mstrCSV_Write_Title;
                    dlg.InitialDirectory = mstrCSV_Write_Path;
                    dlg.FileName = mstrCSV_Write_Name;
                    dlg.Filter = mstrCSV_Write_Filter;
                    if (dlg.ShowDialog() != DialogResult.OK)
                        mintCSV_Write_Status = 1;
                    else if (Strings.UCase(Path.GetExtension(dlg.FileName)) != mstrCSV_Write_Filter_Chk)
                        mintCSV_Write_Status = 2;
                    else
                    {
                        mstrCSV_Write_File_Name = dlg.FileName;
                        // Keeping the chosen folder makes the next dialog start there.
                        mstrCSV_Write_Path = Path.GetDirectoryName(dlg.FileName);
                        mintCSV_Write_Status = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                psbログ出力ERR("pfcCSV_Write_Main", mstrCSV_Write_Path);
                ProjectData.ClearProjectError();
            }
        }

        // blnAppend = false: ファイルを新しく作る、true: 追加する
        public bool pfcCSV_Write_Item(string strPROGID, bool blnAppend, string strText)
        {
            try
            {
                // The file is opened and closed on every call. A first call with blnAppend false
                // replaces an old file, and later calls with true add lines to it, all in
                // Shift_JIS.
                using (var sw = new StreamWriter(mstrCSV_Write_File_Name, blnAppend, Encoding.GetEncoding("shift_jis")))
                {
                    // A line break is added only when missing, so "a,b" and "a,b\r\n" both write
                    // one line. A null strText throws here, is logged, and gives false.
                    sw.Write(strText.EndsWith("\r\n") ? strText : strText + "\r\n");
                }

                return true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                psbログ出力ERR(strPROGID, mstrCSV_Write_File_Name);
                ProjectData.ClearProjectError();
                return false;
            }
        }

        public bool FncGET_MSG(int intNo1, int intNo2)
        {
            // mstrMsg_1 is emptied first, so a failed or empty lookup leaves "" rather than an
            // older message.
            var cmd = new OracleCommand();
            var dtb = new DataTable();
            mstrMsg_1 = "";
            cmd.Connection = Mod顧客抽出一覧_Main.gcnnMate;
            cmd.CommandText = "SELECT MSG FROM MSGMF WHERE NO1 = :NO1 AND NO2 = :NO2";
            cmd.Parameters.Add("NO1", intNo1);
            cmd.Parameters.Add("NO2", intNo2);
            try
            {
                dtb.Load(cmd.ExecuteReader());
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                psbログ出力ERR("FncGET_MSG", cmd.CommandText);
                ProjectData.ClearProjectError();
                return false;
            }

            if (dtb.Rows.Count == 0)
                return false;
            mstrMsg_1 = Conversions.ToString(dtb.Rows[0]["MSG"]);
            return true;
        }

        public void psbログ出力(string strText)
        {
            try
            {
                // Each line reads "yyyy/MM/dd HH:mm:ss,text". A failed write is swallowed, so
                // logging never throws into its caller.
                File.AppendAllText(mstrSYSTEM_DIR + @"\H1003MT.log", Strings.Format(DateAndTime.Now, "yyyy/MM/dd HH:mm:ss") + "," + strText + "\r\n");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        // 呼出し元が ProjectData.SetProjectError したエラーも書く
        public void psbログ出力ERR(string strPROGID, string strSQL)
        {
            // Err() holds the exception only between the caller's SetProjectError and
            // ClearProjectError. This must run between them, or the logged description is empty.
            psbログ出力(strPROGID + ",ERR," + Information.Err().Description + "," + strSQL);
        }
    }
}
