/*
 * Saves the object to a file while each of six fields that JkXc5oOWNEqtNNvA0Ly reports as positive
 * is temporarily replaced by PwR2MF4uy0's result for the target path, and restores the recorded
 * values afterward. The write goes either through a FileStream filled with bytes from t6R2VM6rsy,
 * or through KmCqWXOC83fjmGoXohc with the output of tbo2vRehjo(false, false).
 */
using System.IO;

#pragma warning disable IDE1006

namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal sealed partial class QgeoUjG7FXPoMfGGkj
        {
            /// <summary>
            /// 保存到指定文件；保存期间临时按目标路径转换各非空字段，保存后恢复
            /// </summary>
            /// <param name="filePath">保存文件的路径</param>
            /// <param name="writeBytes">是否直接写入字节数据</param>
            public void PsM2YXyBHU(string filePath, bool writeBytes)
            {
                // 记录原值
                string savedL = (string)lSgdzSQUH1;
                string savedK = (string)KuddD7mWZu;
                string savedF = (string)furdAu8J0I;
                string savedI = (string)IDsd92miWy;
                string savedB = (string)bnAdvlWarg;
                // GUFdVnAO5h is passed through dLRjW0OwtlBBAxMD2GY before its value is recorded,
                // so the restore at the end keeps that result, not the value held on entry.
                GUFdVnAO5h = dLRjW0OwtlBBAxMD2GY(GUFdVnAO5h);
                string savedG = (string)GUFdVnAO5h;

                // 按目标路径转换非空字段
                if (JkXc5oOWNEqtNNvA0Ly(lSgdzSQUH1) > 0)
                {
                    // Fields are only rewritten after all six have been recorded, so each one can
                    // be put back from its own saved copy.
                    lSgdzSQUH1 = PwR2MF4uy0(filePath, (string)lSgdzSQUH1);
                }

                if (JkXc5oOWNEqtNNvA0Ly(KuddD7mWZu) > 0)
                {
                    KuddD7mWZu = PwR2MF4uy0(filePath, (string)KuddD7mWZu);
                }

                if (JkXc5oOWNEqtNNvA0Ly(furdAu8J0I) > 0)
                {
                    furdAu8J0I = PwR2MF4uy0(filePath, (string)furdAu8J0I);
                }

                if (JkXc5oOWNEqtNNvA0Ly(IDsd92miWy) > 0)
                {
                    IDsd92miWy = PwR2MF4uy0(filePath, (string)IDsd92miWy);
                }

                if (JkXc5oOWNEqtNNvA0Ly(GUFdVnAO5h) > 0)
                {
                    GUFdVnAO5h = PwR2MF4uy0(filePath, (string)GUFdVnAO5h);
                }

                if (JkXc5oOWNEqtNNvA0Ly(bnAdvlWarg) > 0)
                {
                    bnAdvlWarg = PwR2MF4uy0(filePath, (string)bnAdvlWarg);
                }

                // 写入文件
                if (writeBytes)
                {
                    byte[] data = t6R2VM6rsy();
                    // FileMode.Create truncates an existing file or creates a new one, so bytes
                    // from a longer earlier file do not remain past data.Length.
                    FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
                    rCwCfUOLAE6ts2LAtrQ(stream, data, 0, data.Length);
                    ffPxhIOK93aktghCaQI(stream);
                }
                else
                {
                    KmCqWXOC83fjmGoXohc(tbo2vRehjo(false, false), filePath);
                }

                // 恢复原值
                lSgdzSQUH1 = savedL;
                KuddD7mWZu = savedK;
                bnAdvlWarg = savedB;
                GUFdVnAO5h = savedG;
                furdAu8J0I = savedF;
                IDsd92miWy = savedI;
            }
        }
    }
}
