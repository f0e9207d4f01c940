/*
 * Program entry and global state. Sub初期処理 reads key=value settings from H1003MT.ini beside the
 * executable, creates the shared helper objects and opens the one database connection the other
 * classes use. It also fills the grid and CSV item tables. Main must run it before building the
 * form, because the form's constructor reads mudt項目情報 and gudt項目Data to lay out its columns and
 * definition boxes. All state sits in public static fields, so the form, the helpers and the tests
 * share the same values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Oracle.DataAccess.Client;

namespace Frm顧客抽出一覧
{
    public static class Mod顧客抽出一覧_Main
    {
        // 一覧の項目
        public struct 項目情報
        {
            public string strName;      // 見出し
            public string strData;      // KMF の列名(別名)
            public bool blnFlag;        // 表示する
            public bool blnNum;         // 数値
        }

        // ＣＳＶに書き出せる項目
        public struct 項目Data
        {
            public string strName;      // 見出し
            public string strColamNM;   // KMF の列名
        }

        /// <summary>
        /// The CSV item arrays have gintMAXCol + 1 slots and use indexes 2 to 83; indexes 0 and 1
        /// are never filled.
        /// </summary>
        public const int gintMAXCol = 83;
        public static OracleConnection gcnnMate;
        public static OracleCommand gcmdMate;
        public static OracleTransaction gtrnOracle;
        public static ClsCommDB gobjCommDB;
        public static ClsKMF配列 gobjKMF配列;
        public static ClsJAN gobjJAN;
        public static DataTable gDBTable = new DataTable();
        public static DataTable gdtbKMFP = new DataTable();
        public static DataTable gdtbTeigiCSV = new DataTable();
        public static int gintIni会社, gintIni端末, gintIniCSV_WRITE_Last, gintDM_Top, gintUseNm2, gintMax_colam;
        public static long glngIni担当者;
        public static string gstrIniCSV_WRITE_PATH, gstrIniCSV_WRITE_PATHLast;
        public static bool gblnCsvType;
        public static TextBox[] gtxtC = new TextBox[gintMAXCol + 1];
        public static 項目Data[] gudt項目Data = new 項目Data[gintMAXCol + 1];
        public static 項目情報[] mudt項目情報;
        public static string gstrCSVTitle定義, gstrSQLItem定義;
        public static int gintCCD_JAN_Pos, gintKMF_Max_Teigi;
        public static long[] glngKMF_Teigi;

        /// <summary>
        /// SaveFileDialog and the other WinForms dialogs need a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Sub初期処理();
            Application.Run(new mFrm顧客抽出一覧());
        }

        // 設定ファイル(H1003MT.ini)を読み、データベースに接続する
        public static void Sub初期処理()
        {
            int i;
            string strDir = AppDomain.CurrentDomain.BaseDirectory;
            var dicIni = new Dictionary<string, string>();
            // A line counts only if '=' comes after its first character. InStr is 1-based, so
            // "会社=1" gives i = 3, key "会社" and value "1". A line starting with '=' or lacking one
            // is skipped, and a repeated key keeps its last value.
            foreach (string strLine in File.ReadAllLines(Path.Combine(strDir, "H1003MT.ini")))
            {
                i = Strings.InStr(strLine, "=");
                if (i > 1)
                    dicIni[Strings.Trim(Strings.Left(strLine, i - 1))] = Strings.Trim(Strings.Mid(strLine, i + 1));
            }

            // A key missing from the file throws KeyNotFoundException here, and a non-numeric
            // value throws from Conversions. Both happen before the form exists.
            gintIni会社 = Conversions.ToInteger(dicIni["会社"]);
            gintIni端末 = Conversions.ToInteger(dicIni["端末"]);
            glngIni担当者 = Conversions.ToLong(dicIni["担当者"]);
            // Path.Combine keeps an absolute setting as is and resolves a relative one against the
            // program folder.
            gstrIniCSV_WRITE_PATH = Path.Combine(strDir, dicIni["CSV_WRITE_PATH"]);
            gstrIniCSV_WRITE_PATHLast = gstrIniCSV_WRITE_PATH;
            gintIniCSV_WRITE_Last = Conversions.ToInteger(dicIni["CSV_WRITE_Last"]);
            gintDM_Top = Conversions.ToInteger(dicIni["DM_Top"]);
            gintUseNm2 = Conversions.ToInteger(dicIni["UseNm2"]);
            gblnCsvType = Conversions.ToInteger(dicIni["CsvType"]) == 1;
            gintMax_colam = Conversions.ToInteger(dicIni["Max_colam"]);

            gobjCommDB = new ClsCommDB();
            gobjCommDB.gintSYS_TYPE = Conversions.ToInteger(dicIni["SYS_TYPE"]);
            gobjCommDB.gint社内TS = Conversions.ToInteger(dicIni["社内TS"]);
            gobjCommDB.mstrSYSTEM_DIR = Path.Combine(strDir, dicIni["SYSTEM_DIR"]);
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.Combine(gobjCommDB.mstrSYSTEM_DIR, "MATE_DATA"));
            Directory.CreateDirectory(gstrIniCSV_WRITE_PATH);
            gobjKMF配列 = new ClsKMF配列();
            gobjJAN = new ClsJAN();

            gcnnMate = new OracleConnection(dicIni["ConnectionString"]);
            gcnnMate.Open();
            gcmdMate = new OracleCommand();
            // SEL exists before any Load fills the table. The grid's 対象 check box column binds to
            // it by DataPropertyName.
            gDBTable.Columns.Add("SEL", typeof(bool));      // 対象: SQL の 1 をチェックに

            // 一覧の項目: [1] 並び順、[2] 氏名
            mudt項目情報 = new 項目情報[6];
            // Each entry is "heading:column[:1]". Appending ':' before splitting guarantees a
            // third element, so "氏名:NM1" gives blnNum false and "累計金額:RUIKEI:1" gives true. Slot 0
            // stays default with blnFlag false, so the form adds no column for it.
            string[] strGrid = { "", "フリガナ:KANA", "氏名:NM1", "電話番号:TEL", "誕生月:TYMD", "累計金額:RUIKEI:1" };
            for (i = 1; i <= 5; i++)
            {
                string[] strWK = Strings.Split(strGrid[i] + ":", ":");
                mudt項目情報[i].strName = strWK[0];
                mudt項目情報[i].strData = strWK[1];
                mudt項目情報[i].blnFlag = true;
                mudt項目情報[i].blnNum = strWK[2] == "1";
            }

            // ＣＳＶの項目 [2]～[83]
            string[] strItem = Strings.Split("CCD:顧客連番,NYUDATE:入会日,NM1:氏名,NM2:氏名２,KANA:フリガナ,YUBIN:郵便番号," +
                "ADR1:住所１,ADR2:住所２,ADR3:住所３,TEL:電話番号,KTEL:携帯電話,MAIL:メール,MAIL1:メール２,TYMD:生年月日," +
                "SEX:性別,DMFLG:ＤＭ区分,RAITEN:来店回数,LASTDATE:最終来店日,RUIKEI:累計金額,RUIPOINT:累計ポイント," +
                "KAIIN:会員区分,TENPO:店舗,URI01:売上01,URI02:売上02,URI03:売上03,URI04:売上04,URI05:売上05,URI06:売上06," +
                "URI07:売上07,URI08:売上08,URI09:売上09,URI10:売上10,URI11:売上11,URI12:売上12,URI13:売上13,URI14:売上14," +
                "URI15:売上15,URI16:売上16,URI17:売上17,URI18:売上18,URI19:売上19,URI20:売上20,URI21:売上21,URI22:売上22," +
                "URI23:売上23,URI24:売上24,ZENURI:前年売上,TOUURI:当年売上,TANTO:担当者,BIKO:備考,SYOKAI:紹介者," +
                "TOUDATE:登録日,KOUDATE:更新日,KAZOKU:家族人数,KINMU:勤務先,KINTEL:勤務先電話,KEKKON:結婚記念日," +
                "TAIKAI:退会区分,SYUMI:趣味,KBN1:区分１,KBN2:区分２,KBN3:区分３,KBN4:区分４,KBN5:区分５,KBN6:区分６," +
                "KBN7:区分７,KBN8:区分８,KBN9:区分９,FREE1:自由項目１,FREE2:自由項目２,SU1:数値１,SU2:数値２,SU3:数値３," +
                "SU4:数値４,FREE3:自由項目３,FREE4:自由項目４,FREE5:自由項目５,FREE6:自由項目６,FREE7:自由項目７," +
                "BDM:誕生日ＤＭ,MAILKBN:メール区分,CD:顧客コード", ",");
            // strItem holds 82 "column:heading" pairs mapped to indexes 2 to 83 by i - 2. CCD
            // lands at 2, NM1 at 4, RUIKEI at 20 and CD at 83. Fewer pairs than gintMAXCol - 1
            // throw IndexOutOfRangeException, and extra pairs are ignored.
            for (i = 2; i <= gintMAXCol; i++)
            {
                string[] strWK = Strings.Split(strItem[i - 2], ":");
                gudt項目Data[i].strColamNM = strWK[0];
                gudt項目Data[i].strName = strWK[1];
            }
        }
    }
}
