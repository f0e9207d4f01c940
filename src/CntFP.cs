/*
 * A status strip with a label filling the left and a 300-pixel progress bar on the right. Callers
 * set mcntFPstrMsg or mcntFPintPbar first, then call cntsubFP_Disp to put the values on screen.
 */
using System;
using System.Windows.Forms;

namespace Frm顧客抽出一覧
{
    // 処理状況: メッセージ行と進捗バー
    public class CntFP : UserControl
    {
        public string mcntFPstrMsg = "";
        public int[] mcntFPintPbar = new int[2];     // [0] 全体、[1] 済み
        internal Label lblMsg = new Label { Dock = DockStyle.Fill };
        internal ProgressBar pbrFP = new ProgressBar { Dock = DockStyle.Right, Width = 300 };

        public CntFP()
        {
            Height = 24;
            Controls.Add(lblMsg);
            Controls.Add(pbrFP);
        }

        // 5: メッセージ、6: 進捗
        public void cntsubFP_Disp(int intMode)
        {
            if (intMode == 5)
                lblMsg.Text = mcntFPstrMsg;
            else if (intMode == 6)
            {
                // Maximum is raised to the done count when that is larger, so setting Value cannot
                // exceed Maximum and throw.
                pbrFP.Maximum = Math.Max(mcntFPintPbar[0], mcntFPintPbar[1]);
                pbrFP.Value = mcntFPintPbar[1];
            }

            Refresh();
        }
    }
}
