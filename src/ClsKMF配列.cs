/*
 * Holds parallel arrays with one slot per customer and writes them into KMFP rows matched on
 * KAISYA and CCD. A caller sizes the arrays with SubKMF配列_ReDim_顧客前POINT and fills indexes 0 to
 * gintMax - 1. It then sets mtrnOracle to a transaction begun on the shared connection and calls
 * FncKMF_UpDate配列_顧客前POINT. Nothing here commits.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using Oracle.DataAccess.Client;

namespace Frm顧客抽出一覧
{
    // 顧客ポイント(KMFP) の配列更新
    public class ClsKMF配列
    {
        public int[] mintKAISYA, mintPOINT, mintZENPOINT, mintHENDATE, mintKOSDATE, mintKOSTIME, mintTNMTNO;
        public long[] mlngCCD;
        public string[] mstrPGMID;
        public int gintMax;                     // 書く行数
        public OracleTransaction mtrnOracle;

        public void SubKMF配列_Clear_顧客前POINT()
        {
            mintKAISYA = mintPOINT = mintZENPOINT = mintHENDATE = mintKOSDATE = mintKOSTIME = mintTNMTNO = null;
            mlngCCD = null;
            mstrPGMID = null;
        }

        public void SubKMF配列_ReDim_顧客前POINT(int intMax)
        {
            // Each array gets intMax + 1 slots, so ReDim(1) holds two rows. gintMax is not set
            // here and must not exceed intMax + 1, or the update loop indexes past the arrays.
            mintKAISYA = new int[intMax + 1];
            mlngCCD = new long[intMax + 1];
            mintPOINT = new int[intMax + 1];
            mintZENPOINT = new int[intMax + 1];
            mintHENDATE = new int[intMax + 1];
            mintKOSDATE = new int[intMax + 1];
            mintKOSTIME = new int[intMax + 1];
            mintTNMTNO = new int[intMax + 1];
            mstrPGMID = new string[intMax + 1];
        }

        // 失敗したらロールバックして False
        public bool FncKMF_UpDate配列_顧客前POINT()
        {
            int i;
            var cmd = new OracleCommand();
            cmd.Connection = Mod顧客抽出一覧_Main.gcnnMate;
            cmd.CommandText = "UPDATE KMFP SET POINT = :POINT, ZENPOINT = :ZENPOINT, HENDATE = :HENDATE, KOSDATE = :KOSDATE," +
                " KOSTIME = :KOSTIME, TNMTNO = :TNMTNO, PGMID = :PGMID WHERE KAISYA = :KAISYA AND CCD = :CCD";
            // One command is reused, with its nine parameters cleared and rebound for each row. A
            // row whose KAISYA and CCD match nothing updates zero rows without error.
            for (i = 0; i < gintMax; i++)
            {
                cmd.Parameters.Clear();
                cmd.Parameters.Add("POINT", mintPOINT[i]);
                cmd.Parameters.Add("ZENPOINT", mintZENPOINT[i]);
                cmd.Parameters.Add("HENDATE", mintHENDATE[i]);
                cmd.Parameters.Add("KOSDATE", mintKOSDATE[i]);
                cmd.Parameters.Add("KOSTIME", mintKOSTIME[i]);
                cmd.Parameters.Add("TNMTNO", mintTNMTNO[i]);
                cmd.Parameters.Add("PGMID", mstrPGMID[i]);
                cmd.Parameters.Add("KAISYA", mintKAISYA[i]);
                cmd.Parameters.Add("CCD", mlngCCD[i]);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    // The rollback undoes the rows already updated in earlier iterations as well,
                    // and the loop stops at the first failing row.
                    mtrnOracle.Rollback();
                    Mod顧客抽出一覧_Main.gobjCommDB.psbログ出力ERR("H1003MT", cmd.CommandText);
                    ProjectData.ClearProjectError();
                    return false;
                }
            }

            return true;
        }
    }
}
