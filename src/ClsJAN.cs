/*
 * Appends the EAN-13 check digit to a 12-digit number. Set mlngInJAN, call fncＪＡＮ_Chk_Add, and
 * read mlngOutJAN only when it returns true, because a rejected input leaves mlngOutJAN unchanged.
 */
namespace Frm顧客抽出一覧
{
    // ＪＡＮコード(EAN-13)
    public class ClsJAN
    {
        public long mlngInJAN;      // 12桁
        public long mlngOutJAN;     // チェックデジット付き 13桁

        public bool fncＪＡＮ_Chk_Add()
        {
            int i, intSum = 0;
            long lngWK = mlngInJAN;
            if (mlngInJAN < 1 || mlngInJAN > 999999999999L)
                return false;
            for (i = 0; i < 12; i++)        // 右の桁から ×3、×1 の順
            {
                intSum += (int)(lngWK % 10) * (i % 2 == 0 ? 3 : 1);
                lngWK /= 10;
            }

            // 490123456789 sums to 126, giving (10 - 6) % 10 = 4. The outer % 10 turns a sum
            // ending in 0 into digit 0, not 10.
            mlngOutJAN = mlngInJAN * 10 + (10 - intSum % 10) % 10;
            return true;
        }
    }
}
