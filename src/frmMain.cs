/*
 * The main window holds a box for pasted customer codes, three buttons, a status strip, a grid
 * bound to gDBTable and a right-hand panel of numbered boxes defining the CSV layout. 抽出 parses
 * the pasted codes into mlngKMF and calls Fnc顧客複数抽出_main. ポイントクリア reloads the company's KMFP rows
 * into gdtbKMFP and calls FncKMFPc_Update_main. ＣＳＶ書出 calls sub定義ＣＳＶ書出処理. Outcomes are shown on
 * CntFP using texts fetched from MSGMF.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Oracle.DataAccess.Client;

namespace Frm顧客抽出一覧
{
    public partial class mFrm顧客抽出一覧
    {
        /// <summary>
        /// With AutoGenerateColumns off, only the columns added in the constructor appear, whatever
        /// else gDBTable holds.
        /// </summary>
        internal DataGridView dgvBody = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false };
        internal CntFP CntFP = new CntFP { Dock = DockStyle.Top };
        internal TextBox txt顧客コード = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Width = 150, Height = 100 };
        internal Button btn抽出 = new Button { Text = "抽出" };
        internal Button btnCSV = new Button { Text = "ＣＳＶ書出", Width = 100 };
        internal Button btnPOINT = new Button { Text = "ポイントクリア", Width = 100 };
        /// <summary>
        /// Sized to the number of pasted lines; only the first mintKMF_Max entries hold codes.
        /// </summary>
        private long[] mlngKMF;         // 抽出する顧客コード
        private int mintKMF_Max;

        public mFrm顧客抽出一覧()
        {
            int i;
            var pnlTop = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 106 };
            var pnl定義 = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 250, AutoScroll = true };
            Text = "顧客抽出一覧";
            Width = 1000;
            Height = 700;
            pnlTop.Controls.AddRange(new Control[] { new Label { Text = "顧客コード(1行に1件)", AutoSize = true }, txt顧客コード, btn抽出, btnCSV, btnPOINT });

            dgvBody.Columns.Add(new DataGridViewCheckBoxColumn { Name = "対象", HeaderText = "対象", DataPropertyName = "SEL" });
            // This column is named CCD but shows data column CD, the customer code; the tests'
            // Untick looks it up by that name.
            dgvBody.Columns.Add(new DataGridViewTextBoxColumn { Name = "CCD", HeaderText = "顧客コード", DataPropertyName = "CD", ReadOnly = true });
            // Columns follow items 1 to 5 in index order. When UseNm2 is 1, an NM2 column is
            // inserted right after item 2.
            for (i = 0; i <= Mod顧客抽出一覧_Main.mudt項目情報.GetUpperBound(0); i++)
            {
                if (Mod顧客抽出一覧_Main.mudt項目情報[i].blnFlag == true)
                {
                    SubColumn_Add(Mod顧客抽出一覧_Main.mudt項目情報[i].strData, Mod顧客抽出一覧_Main.mudt項目情報[i].strName);
                    if (Mod顧客抽出一覧_Main.gintUseNm2 == 1 & i == 2)
                        SubColumn_Add("NM2", "氏名２");
                }
            }

            // ＣＳＶの定義: 項目ごとに書き出す列の番号(0 は書かない)
            for (i = 2; i <= Mod顧客抽出一覧_Main.gintMAXCol; i++)
            {
                // Every box starts at "0", so a fresh form defines no CSV columns.
                Mod顧客抽出一覧_Main.gtxtC[i] = new TextBox { Text = "0", Width = 50 };
                pnl定義.Controls.Add(new Label { Text = Mod顧客抽出一覧_Main.gudt項目Data[i].strName, Width = 150 });
                pnl定義.Controls.Add(Mod顧客抽出一覧_Main.gtxtC[i]);
            }

            // Docking is laid out from the last added control to the first. pnlTop takes the very
            // top with CntFP under it, pnl定義 takes the right, and dgvBody, added first, fills the
            // rest.
            Controls.AddRange(new Control[] { dgvBody, pnl定義, CntFP, pnlTop });
            btn抽出.Click += btn抽出_Click;
            btnCSV.Click += (sender, e) => sub定義ＣＳＶ書出処理();
            btnPOINT.Click += btnPOINT_Click;
        }

        private void SubColumn_Add(string strData, string strName)
        {
            // Columns.Add returns the new index, and the column is bound to the table column of
            // the same name.
            dgvBody.Columns[dgvBody.Columns.Add(strData, strName)].DataPropertyName = strData;
        }

        private void btn抽出_Click(object sender, EventArgs e)
        {
            // Carriage returns are removed before splitting on LF, so CRLF and LF pastes both
            // work. Lines that are not numeric after trimming are skipped: "30\r\n\r\nabc\r\n10"
            // gives mlngKMF {30, 10} and mintKMF_Max 2.
            string[] strCD = Strings.Split(Strings.Replace(txt顧客コード.Text, "\r", ""), "\n");
            mlngKMF = new long[strCD.Length];
            mintKMF_Max = 0;
            foreach (string strWK in strCD)
            {
                if (Information.IsNumeric(Strings.Trim(strWK)))
                {
                    mlngKMF[mintKMF_Max] = Conversions.ToLong(Strings.Trim(strWK));
                    mintKMF_Max = mintKMF_Max + 1;
                }
            }

            if (Fnc顧客複数抽出_main() == false)
            {
                // If the message lookup also fails, mstrMsg_1 is "" and the label is cleared.
                Mod顧客抽出一覧_Main.gobjCommDB.FncGET_MSG(20, 0);
                CntFP.mcntFPstrMsg = Mod顧客抽出一覧_Main.gobjCommDB.mstrMsg_1;
                CntFP.cntsubFP_Disp(5);
            }
        }

        private void btnPOINT_Click(object sender, EventArgs e)
        {
            bool blnRet = false;
            var cmd = new OracleCommand();
            cmd.Connection = Mod顧客抽出一覧_Main.gcnnMate;
            // Every KMFP row of the company is loaded, not only the listed customers.
            cmd.CommandText = "SELECT CCD, POINT, ZENPOINT FROM KMFP WHERE KAISYA = :KAISYA";
            cmd.Parameters.Add("KAISYA", Mod顧客抽出一覧_Main.gintIni会社);
            try
            {
                // Reset drops both the old rows and the old schema before reloading. The CCD
                // primary key makes rows findable by CCD, and duplicate CCDs throw here.
                Mod顧客抽出一覧_Main.gdtbKMFP.Reset();
                Mod顧客抽出一覧_Main.gdtbKMFP.Load(cmd.ExecuteReader());
                Mod顧客抽出一覧_Main.gdtbKMFP.PrimaryKey = new[] { Mod顧客抽出一覧_Main.gdtbKMFP.Columns["CCD"] };
                // An exception from the load or from FncKMFPc_Update_main is logged with the
                // SELECT text, and blnRet stays false.
                blnRet = FncKMFPc_Update_main();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Mod顧客抽出一覧_Main.gobjCommDB.psbログ出力ERR("H1003MT", cmd.CommandText);
                ProjectData.ClearProjectError();
            }

            // Message 27 is shown after success and message 20 otherwise.
            Mod顧客抽出一覧_Main.gobjCommDB.FncGET_MSG(blnRet ? 27 : 20, 0);
            CntFP.mcntFPstrMsg = Mod顧客抽出一覧_Main.gobjCommDB.mstrMsg_1;
            CntFP.cntsubFP_Disp(5);
        }

        public bool FncSQL_EXEC_複数抽出(string strPROGID, string strSQL)
        {
            try
            {
                // The shared gcmdMate is reused for each statement.
                Mod顧客抽出一覧_Main.gcmdMate.CommandText = strSQL;
                Mod顧客抽出一覧_Main.gcmdMate.Connection = Mod顧客抽出一覧_Main.gcnnMate;
                // Load merges into whatever gDBTable already holds instead of replacing it. The
                // listing test expects batches of 1000 and 200 codes to end up in one table.
                Mod顧客抽出一覧_Main.gDBTable.Load(Mod顧客抽出一覧_Main.gcmdMate.ExecuteReader(), LoadOption.PreserveChanges);
                return true;
            }
            catch (Exception e)
            {
                ProjectData.SetProjectError(e);
                Mod顧客抽出一覧_Main.gobjCommDB.psbログ出力ERR(strPROGID, strSQL);
                ProjectData.ClearProjectError();
                return false;
            }
        }

        private void Fnc複数抽出_表示()
        {
            // Clearing DataSource first forces a rebind, since assigning the same table object
            // again would not refresh the grid.
            dgvBody.DataSource = null;
            dgvBody.DataSource = Mod顧客抽出一覧_Main.gDBTable;
        }

        // ターミナルサーバー: MATE_DATA に書いたファイルをクライアントのフォルダへ
        private bool FncRdp_File_Copy()
        {
            var obj = Mod顧客抽出一覧_Main.gobjCommDB;
            try
            {
                // The target keeps the written file's name and is overwritten if present.
                File.Copy(obj.mstrCSV_Write_File_Name, Mod顧客抽出一覧_Main.gstrIniCSV_WRITE_PATH + @"\" + Path.GetFileName(obj.mstrCSV_Write_File_Name), true);
                return true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                obj.psbログ出力ERR("H1003MT", obj.mstrCSV_Write_File_Name);
                // When the lookup fails, mcntFPstrMsg is unchanged and the previous status text is
                // shown again.
                if (obj.FncGET_MSG(20, 0) == true)
                    CntFP.mcntFPstrMsg = "コピー　" + obj.mstrMsg_1;
                CntFP.cntsubFP_Disp(5);
                ProjectData.ClearProjectError();
                return false;
            }
        }
    }
}
