/*
 * Holds license data read from a file. The constructor first sets defaults: a string from
 * ol99ukmDA, 32 random bytes and a new sWfUyKWV2hJyWT8Url. kVSpn47bfi then overwrites these
 * defaults from a file in either a binary form or a '|'-separated text form. YYjptUHf72 records
 * which form was read. Both methods swallow every exception, so callers see whatever field values
 * were set before the failure.
 */
using System.Management;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace UvctWdoJZUtpcVp33W
{
    sealed partial class jhWuqa56irHX3WgVSb
    {
        /// <summary>
        /// 授权文件类
        /// 
        /// 解析授权文件
        /// </summary>
        internal sealed partial class M9NDhEax6DmdIyx38T
        {
            #region 字段

            /// <summary>
            /// Set to a new sWfUyKWV2hJyWT8Url in the constructor and again after a text file is
            /// parsed.
            /// </summary>
            private object wBDpmcY9nJ;

            /// <summary>
            /// Byte buffer that holds the 32 random bytes, or the value converted from the first
            /// text field.
            /// </summary>
            private object TBypLj2naY;

            /// <summary>
            /// Holds the ol99ukmDA default string, or the second text field, which may be replaced
            /// after the comparison in kVSpn47bfi.
            /// </summary>
            private object uUXplXBy2M;

            /// <summary>
            /// Set true only when the binary branch of kVSpn47bfi runs; it is false after
            /// construction and after the text branch.
            /// </summary>
            private bool YYjptUHf72;

            #endregion


            #region 构造函数
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public M9NDhEax6DmdIyx38T()
            {
                F1WVLi6Ss3NnQHLURrJ();

                uUXplXBy2M = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(31976);

                // Starts as an empty array, so a throw inside the try below still leaves the
                // buffer non-null.
                TBypLj2naY = new byte[0];

                X4jpLH6irIRx9nRf313(this);

                //这个类用于实例化加密服务提供者实例，主要是生成随机数。它等同于CAPI的CryptGenRandom函数。
                try
                {
                    var rngCryptoServiceProvider = new RNGCryptoServiceProvider();

                    TBypLj2naY = new byte[32];

                    rngCryptoServiceProvider.GetBytes((byte[])TBypLj2naY);

                    wBDpmcY9nJ = new sWfUyKWV2hJyWT8Url();

                    YYjptUHf72 = false;
                }
                catch
                {

                }


            }
            #endregion

            #region 成员方法
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void kVSpn47bfi(string path)
            {
                string[] obj;

                //二进制文件解析
                try
                {
                    Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                    BinaryReader binaryReader = new BinaryReader(stream);

                    bool flag = false;

                    // A value of 32 read through the helper chain selects the binary form. The
                    // chain is called again for each of the next two uses rather than reusing this
                    // result.
                    if (DWh6S06LCVyrvct1EuC(KWaGNg64iuLegQre9oF(binaryReader)) == 32L)
                    {
                        LgxpW1XyvH(new byte[DWh6S06LCVyrvct1EuC(KWaGNg64iuLegQre9oF(binaryReader))]);
                        LgxpW1XyvH((byte[])tTmGxF6E9bMGhl0PJOv(binaryReader, (int)DWh6S06LCVyrvct1EuC(KWaGNg64iuLegQre9oF(binaryReader))));

                        flag = true;

                        YYjptUHf72 = true;
                    }

                    T2Ilkt6v7ykcH5BIM6S(binaryReader);

                    QUa3iG6bE9Qnuqf4BgX(stream);

                    // Only when the binary test failed is the same path opened again and read
                    // whole as text.
                    if (flag == false)
                    {
                        YYjptUHf72 = false;

                        StreamReader reader = new StreamReader(path);

                        try
                        {
                            string fileContent = (string)tMj37v6WWpKunvQVVSM(reader);

                            //解析文件中的数据
                            obj = (string[])WftU5N6y0G19VAM28g1(fileContent, new char[] { '|' });

                            // The text form is "first|second". Content without '|' makes obj[1]
                            // throw, and the outer catch swallows it after TBypLj2naY has already
                            // been replaced.
                            TBypLj2naY = up4aBv6csAJbqkYjm5h(obj[0]);

                            uUXplXBy2M = obj[1];

                            wBDpmcY9nJ = new sWfUyKWV2hJyWT8Url();

                            KC3JTj63Ns711lYm25K(tNKpSNevYR(), uUXplXBy2M);

                            // When the helper gives different results for the stored value and for
                            // the false variant, the stored value is replaced by the true variant
                            // built from the same tNKpSNevYR() input.
                            if (qiuL9f6A6ycuxiwMwBH(uUXplXBy2M) != qiuL9f6A6ycuxiwMwBH(zSrLQe6aSycjpYvHLb7(tNKpSNevYR(), false)))
                            {
                                uUXplXBy2M = zSrLQe6aSycjpYvHLb7(tNKpSNevYR(), true);
                            }
                        }
                        finally
                        {
                            // The finally block also runs when the split or the indexing throws,
                            // so the text reader is passed to t5JbPI6wX0yrmlj3b8e in that case
                            // too.
                            if (reader != null)
                            {
                                t5JbPI6wX0yrmlj3b8e(reader);
                            }
                        }
                    }
                }
                catch
                {

                }


            }
            #endregion



        }
    }
}
