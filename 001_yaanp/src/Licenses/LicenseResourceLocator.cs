using System;
using System.ComponentModel;
using LicenseHelper;

namespace Licenses
{
    /// <summary>
    /// Licence provider of the application (named by App's LicenseProvider attribute and asked by
    /// LicenseManager.Validate at start): it locates the licence file and grants a licence only when
    /// LicenseOperator finds it valid.
    /// </summary>
    public class LicenseResourceLocator : LicenseProvider
    {
        public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            string invalidateReason;
            if (LicenseOperator.IsLicenseValidate(out invalidateReason))
                return new LicenseFileLicense(LicenseConsts.LicenseFilePathname);

            if (allowExceptions)
                throw new LicenseException(type, instance, invalidateReason);
            return null;
        }

        private class LicenseFileLicense : System.ComponentModel.License
        {
            private readonly string _key;

            public LicenseFileLicense(string key)
            {
                _key = key;
            }

            public override string LicenseKey => _key;

            public override void Dispose()
            {
            }
        }
    }
}
