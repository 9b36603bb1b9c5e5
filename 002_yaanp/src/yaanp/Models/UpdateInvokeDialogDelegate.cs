/*
 * Callback signature taking four strings: info, detail, url and md5.
 */
namespace yaanp.Models {
    public delegate void UpdateInvokeDialogDelegate(string info, string detailInfo, string url, string md5);
}
