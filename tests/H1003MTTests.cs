/*
 * xUnit tests drive the real form and helpers through the Oracle.DataAccess.Client classes. The
 * static constructor runs Sub初期処理 once, so all tests share one settings load, one open connection
 * and the static fields of Mod顧客抽出一覧_Main. The instance constructor empties KMF and KMFP before
 * each test. The CSV test puts gint社内TS and the gtxtC boxes it used back to their start values
 * before it ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Frm顧客抽出一覧;
using Oracle.DataAccess.Client;
using Xunit;
using Mod = Frm顧客抽出一覧.Mod顧客抽出一覧_Main;

// Each test runs a job through the form as the program starts it, against the MariaDB that run.sh loads.
public class H1003MTTests
{
    static H1003MTTests() { Mod.Sub初期処理(); }

    public H1003MTTests()
    {
        Exec("DELETE FROM KMF");
        Exec("DELETE FROM KMFP");
    }

    private static void Exec(string strSQL)
    {
        new OracleCommand { Connection = Mod.gcnnMate, CommandText = strSQL }.ExecuteNonQuery();
    }

    /// <summary>
    /// Returns the first column of the first row, and throws if the query returns no rows.
    /// </summary>
    private static object Scalar(string strSQL)
    {
        var dtb = new System.Data.DataTable();
        dtb.Load(new OracleCommand { Connection = Mod.gcnnMate, CommandText = strSQL }.ExecuteReader());
        return dtb.Rows[0][0];
    }

    // Customers 30, 10, 20 of company 1 (in that order of CCD), named so that item 1 (KANA) sorts them 10, 20, 30.
    private static void Add3Customers()
    {
        Exec("INSERT INTO KMF (KAISYA, CCD, CD, DELDATE, NM1, KANA, RUIKEI) VALUES (1, 1, 30, 0, '山田', 'ヤマダ', 300)," +
             " (1, 2, 10, 0, '佐藤', 'サトウ', 100), (1, 3, 20, 0, '鈴木', 'スズキ', 200)");
    }

    private static mFrm顧客抽出一覧 List(string strCodes)
    {
        var frm = new mFrm顧客抽出一覧();
        // Showing the form creates the grid's handle; before that, a bound DataGridView has no
        // rows to inspect.
        frm.Show();
        frm.txt顧客コード.Text = strCodes;
        frm.btn抽出.PerformClick();
        return frm;
    }

    private static void Untick(mFrm顧客抽出一覧 frm, long lngCD)
    {
        foreach (System.Windows.Forms.DataGridViewRow row in frm.dgvBody.Rows)
            if (Convert.ToInt64(row.Cells["CCD"].Value) == lngCD) row.Cells["対象"].Value = false;
    }

    [Fact]
    public void Listing_ByPastedCodes_BatchesOver1000_SortsByItem1_AndLeavesOutOtherCompanies()
    {
        // MariaDB's seq_1_to_1200 table yields 1 to 1200, so KANA falls as seq rises: code 1 gets
        // 1999 and code 1000 gets 1000.
        Exec("INSERT INTO KMF (KAISYA, CCD, CD, DELDATE, KANA) SELECT 1, seq, seq, 0, 2000 - seq FROM seq_1_to_1200");
        Exec("INSERT INTO KMF (KAISYA, CCD, CD, DELDATE, KANA) VALUES (2, 5000, 5000, 0, 'X')");
        // Code 5000 belongs to company 2 and 9999 does not exist, so neither should appear,
        // leaving 1200 rows.
        string strCodes = string.Join("\r\n", Enumerable.Range(1, 1200)) + "\r\n5000\r\n9999\r\n";
        var frm = List(strCodes);

        Assert.Equal(1200, frm.dgvBody.Rows.Count);
        // Within each batch, rows sort by KANA. Batch 1000 sorts 1000 down to 1, and batch
        // 1001-1200 starts with 1200, whose KANA of 800 is lowest.
        Assert.Equal(1000L, frm.dgvBody.Rows[0].Cells["CCD"].Value);     // first batch: codes 1-1000
        Assert.Equal(1L, frm.dgvBody.Rows[999].Cells["CCD"].Value);
        Assert.Equal(1200L, frm.dgvBody.Rows[1000].Cells["CCD"].Value);  // second batch: 1001-1200
        Assert.All(frm.dgvBody.Rows.Cast<System.Windows.Forms.DataGridViewRow>(), r => Assert.Equal(true, r.Cells["対象"].Value));
        frm.Close();
    }

    [Fact]
    public void CsvExport_WritesTickedCustomersInCdOrder_ByTheDefinition()
    {
        Add3Customers();
        string strDir = Path.Combine(Path.GetTempPath(), "H1003MT_CSV");
        Directory.CreateDirectory(strDir);
        string strFile = Path.Combine(strDir, "顧客抽出リスト.csv");
        // The five old lines show that the export replaced the file rather than appending to it.
        File.WriteAllText(strFile, "old\r\nold\r\nold\r\nold\r\nold\r\n");
        Mod.gintIniCSV_WRITE_Last = 0;
        Mod.gstrIniCSV_WRITE_PATH = strDir;
        // With 2, pfcCSV_Write_Main builds the file name from path and name without opening the
        // dialog.
        Mod.gobjCommDB.gint社内TS = 2;
        var frm = List("30\r\n10\r\n20");
        Untick(frm, 20);
        // Each box's number is the output column position, so the header reads 氏名, 顧客コード, 累計金額 in
        // that order.
        Mod.gtxtC[4].Text = "1";     // 氏名
        Mod.gtxtC[83].Text = "2";    // 顧客コード (JAN)
        Mod.gtxtC[20].Text = "3";    // 累計金額
        frm.btnCSV.PerformClick();

        string[] strLines = File.ReadAllLines(strFile, Encoding.GetEncoding("shift_jis"));
        string strEmpty = new string(',', Mod.gintMax_colam - 3);
        string strBlank = string.Concat(Enumerable.Repeat(" ,", Mod.gintMax_colam - 3));  // columns no box names
        // 20 is unticked and drops out, and the others follow CD order. CD 10 becomes
        // 200000000010, whose weighted sum 3 gives check digit 7, hence 2000000000107; CD 30 sums
        // to 5, giving 2000000000305.
        Assert.Equal(new[] { "顧客抽出リスト", "氏名,顧客コード,累計金額," + strEmpty, "佐藤,2000000000107,100," + strBlank,
            "山田,2000000000305,300," + strBlank }, strLines);
        Assert.Contains("顧客抽出リストcsv出力", File.ReadAllText(Path.Combine(Mod.gobjCommDB.mstrSYSTEM_DIR, "H1003MT.log")));
        Assert.Equal("処理が終了しました。", frm.CntFP.lblMsg.Text);

        // The CSV folder is gone: the first write fails, so no success is shown.
        Mod.gstrIniCSV_WRITE_PATH = Path.Combine(strDir, "none");
        frm.btnCSV.PerformClick();
        Assert.Equal("エラーが発生しました。", frm.CntFP.lblMsg.Text);
        Mod.gstrIniCSV_WRITE_PATH = strDir;

        // Nothing ticked: the extraction query fails, so no file is written and no success is shown.
        File.Delete(strFile);
        Untick(frm, 10);
        Untick(frm, 30);
        frm.btnCSV.PerformClick();
        Assert.False(File.Exists(strFile));
        Assert.Equal("エラーが発生しました。", frm.CntFP.lblMsg.Text);
        Mod.gobjCommDB.gint社内TS = 0;
        foreach (int j in new[] { 4, 83, 20 }) Mod.gtxtC[j].Text = "0";
        frm.Close();
    }

    [Fact]
    public void Jan_AddsTheCheckDigit_AndRefusesMoreThan12Digits()
    {
        // 490123456789 sums to 126 and gets check digit 4. The 13-digit value tried next exceeds
        // 999999999999 and is refused.
        var obj = new ClsJAN { mlngInJAN = 490123456789L };
        Assert.True(obj.fncＪＡＮ_Chk_Add());
        Assert.Equal(4901234567894L, obj.mlngOutJAN);
        obj.mlngInJAN = 4901234567894L;
        Assert.False(obj.fncＪＡＮ_Chk_Add());
    }

    [Fact]
    public void PointClear_MovesPointOfTheTicked_AndClearsZenpointOfTheOthers()
    {
        Add3Customers();
        // Customer 40 is in KMFP but not listed. The test expects it, like unticked 20, to keep
        // POINT and get ZENPOINT 0, while ticked 10 and 30 move POINT into ZENPOINT.
        Exec("INSERT INTO KMFP (KAISYA, CCD, POINT, ZENPOINT) VALUES (1, 10, 100, 7), (1, 20, 200, 7), (1, 30, 300, 7), (1, 40, 400, 7)");
        var frm = List("30\r\n10\r\n20");
        Untick(frm, 20);
        frm.btnPOINT.PerformClick();

        string strToday = DateTime.Now.ToString("yyyyMMdd");
        Assert.Equal("0/100", Scalar("SELECT CONCAT(POINT, '/', ZENPOINT) FROM KMFP WHERE CCD = 10"));
        Assert.Equal("200/0", Scalar("SELECT CONCAT(POINT, '/', ZENPOINT) FROM KMFP WHERE CCD = 20"));
        Assert.Equal("0/300", Scalar("SELECT CONCAT(POINT, '/', ZENPOINT) FROM KMFP WHERE CCD = 30"));
        Assert.Equal("400/0", Scalar("SELECT CONCAT(POINT, '/', ZENPOINT) FROM KMFP WHERE CCD = 40"));
        // All four rows, listed or not, are expected to get today's yyyyMMdd HENDATE, TNMTNO 1 and
        // PGMID H1003MT.
        Assert.Equal(4L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM KMFP WHERE HENDATE = " + strToday + " AND TNMTNO = 1 AND PGMID = 'H1003MT'")));
        Assert.Equal("処理が終了しました。", frm.CntFP.lblMsg.Text);
        frm.Close();
    }

    [Fact]
    public void PointWrite_FailingRow_RollsBackAndReturnsFalse_ThenTheNextClearWorks()
    {
        Add3Customers();
        Exec("INSERT INTO KMFP (KAISYA, CCD, POINT, ZENPOINT) VALUES (1, 10, 100, 7), (1, 20, 200, 7)");
        var obj = Mod.gobjKMF配列;
        obj.SubKMF配列_ReDim_顧客前POINT(1);
        obj.mintKAISYA[0] = obj.mintKAISYA[1] = 1;
        obj.mlngCCD[0] = 10;
        obj.mlngCCD[1] = 20;
        obj.mstrPGMID[0] = "H1003MT";
        // Row 10 is written first and row 20's PGMID is expected to fail. Had row 10's update
        // stayed, its points would read 0/0, since the other arrays are left at 0.
        obj.mstrPGMID[1] = "TOO LONG FOR PGMID";
        obj.gintMax = 2;
        obj.mtrnOracle = Mod.gcnnMate.BeginTransaction();
        Assert.False(obj.FncKMF_UpDate配列_顧客前POINT());
        // 100/7 shows the rollback undid the row written before the failure.
        Assert.Equal("100/7", Scalar("SELECT CONCAT(POINT, '/', ZENPOINT) FROM KMFP WHERE CCD = 10"));

        var frm = List("10");
        // The rollback ended the transaction, so this clear runs outside it and must still
        // succeed.
        frm.btnPOINT.PerformClick();
        Assert.Equal("0/100", Scalar("SELECT CONCAT(POINT, '/', ZENPOINT) FROM KMFP WHERE CCD = 10"));
        frm.Close();
    }
}
