/*
 * Keeps 100 numeric Ri values, numbered 1 to 100, both in an XML settings document and in an
 * in-memory array. The file constructor loads the document, LoadRis copies every value into the
 * array, and the N-based getters and setters read or write single entries. SetRiByN also rewrites
 * the file and updates the array together. The Mem methods touch only the array, and Clone copies
 * just the array into a new instance that has no document.
 */
namespace AnpLib.DataStructure
{
    using System;
    using System.Xml;
    public class Ri
    {
        /// <summary>
        /// Index n-1 holds Ri number n, so Ri1 is element 0 and Ri100 is element 99.
        /// </summary>
        private double[] _arrayRi;
        private string settingFilePathname;
        private XmlDocument xmlDoc;
        public double[] ArrayRi { get { return _arrayRi; } }
        public Ri()
        {
            this._arrayRi = new double[100];
            this.xmlDoc = new XmlDocument();
        }
        public Ri(string filePathname)
        {
            this._arrayRi = new double[100];
            this.xmlDoc = new XmlDocument();
            this.settingFilePathname = filePathname;
            try
            {
                this.xmlDoc.Load(settingFilePathname);
            }
            catch (Exception e)
            {
                throw new Exception("Setting File[" + settingFilePathname + "]読込処理内で例外発生:" + e.Message);
            }
        }
        public void LoadRis()
        {
            for (int i = 1; i <= 100; i++)
            {
                try
                {
                    this._arrayRi[i - 1] = Convert.ToDouble(this.GetRiByN(i));
                }
                catch (Exception e)
                {
                    throw new Exception("RiをArrayに読込む処理内で例外発生(" + i.ToString() + "):" + e.Message);
                }
            }
        }
        public void SaveRis()
        {
            for (int i = 1; i <= 100; i++)
            {
                try
                {
                    // Each SetRiByN call saves the whole file, so this loop writes it once per
                    // number, 100 times in all.
                    this.SetRiByN(i, this._arrayRi[i - 1]);
                }
                catch (Exception e)
                {
                    throw new Exception("ArrayをRiに保存する処理内で例外発生:" + e.Message);
                }
            }
        }
        public string GetRiByN(int n)
        {
            if (n < 1) throw new Exception("指定したRi noが整数1～100の範囲外です.");
            if (n > 100) throw new Exception("指定したRi noが整数1～100の範囲外です.");
            string strXmlPath = "/RiData/Ri" + n;
            try
            {
                // For n = 5 the query is .//Rilist//RiData/Ri5; a missing node gives null, whose
                // InnerText access fails and is rewrapped below.
                return this.xmlDoc.SelectSingleNode(".//Rilist/" + strXmlPath).InnerText.Trim();
            }
            catch (Exception e)
            {
                throw new Exception("「" + strXmlPath + "」を読込む処理内で例外発生:" + e.Message);
            }
        }
        public void SetRiByN(int n, double val)
        {
            if (n < 1) throw new Exception("指定したRi noが整数1～100の範囲外です.");
            if (n > 100) throw new Exception("指定したRi noが整数1～100の範囲外です.");
            string strXmlPath = "/RiData/Ri" + n;
            try
            {
                this.xmlDoc.SelectSingleNode(".//Rilist/" + strXmlPath).InnerText = val.ToString();
                this.xmlDoc.Save(this.settingFilePathname);//ファイルに保存
                this._arrayRi[n - 1] = val;//メモリRi表の内容を更新
            }
            catch (Exception e)
            {
                throw new Exception("「" + strXmlPath + "」を変更する処理内で例外発生:" + e.Message);
            }
        }
        /// <summary>
        /// 指定されたRiの値を、メモリ表の値から取得
        /// 範囲チェックはしない
        /// </summary>
        public double GetRiByNFromMem(int n)
        {
            // There is no range check, so an n outside 1 to 100 makes the array index throw.
            return (this._arrayRi[n - 1]);
        }
        /// <summary>
        /// 指定されたRiの値を、メモリ表の値に更新
        /// </summary>
        public void SetRiByNToMem(int n, double val)
        {
            this._arrayRi[n - 1] = val;//メモリRi表の内容を更新        
        }
        //オブジェクト(配列)のコピーを作成して返します。
        public Ri Clone()
        {
            // The copy gets an empty document and no file path, so only the Mem methods and
            // ArrayRi are meaningful on it.
            Ri inst = new Ri();
            for (int i = 0; i < this._arrayRi.Length; i++)
            {
                inst.ArrayRi[i] = this._arrayRi[i];
            }
            return inst;
        }
    }
}
