using System;

namespace TORTALIX.General
{
    public static class ProgramInfo
    {
        static ProgramInfo()
        {
            CopyrightEndYear = DateTime.Today.ToString("yyyy");
        }

        /// <summary>
        /// Plain flag with no side effects; nothing in this class reads it.
        /// </summary>
        public static bool BetaVersion
        {
            get
            {
                return _BetaVersion;
            }
            set
            {
                _BetaVersion = value;
            }
        }

        public static string SubProductName
        {
            get
            {
                return _SubProductName;
            }
            set
            {
                _SubProductName = value;
            }
        }

        public static bool StandaloneVersion
        {
            get
            {
                return _StandaloneVersion;
            }
            set
            {
                _StandaloneVersion = value;
            }
        }

        /// <summary>
        /// Nullable, so a caller can tell an unset date (null, the initial value) from a real one;
        /// no code here assigns it.
        /// </summary>
        public static DateTime? CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                _CreatedDate = value;
            }
        }

        public static string CopyrightMessage
        {
            get
            {
                string Result = "Copyright " + CopyrightName + " " + CopyrightStartYear;
                if (CopyrightStartYear != CopyrightEndYear)
                {
                    Result += " - " + CopyrightEndYear;
                }
                return Result;
            }
        }

        public static string CopyrightName
        {
            get
            {
                return _CopyrightName;
            }
            set
            {
                _CopyrightName = value;
            }
        }

        public static string CopyrightStartYear
        {
            get
            {
                return _CopyrightStartYear;
            }
            set
            {
                _CopyrightStartYear = value;
            }
        }


        public static string CopyrightEndYear
        {
            get
            {
                return _CopyrightEndYear;
            }
            set
            {
                _CopyrightEndYear = value;
            }
        }

        public static string CompanyWebSite
        {
            get
            {
                return _CompanyWebSite;
            }
            set
            {
                _CompanyWebSite = value;
            }
        }

        public static string SalesEmail
        {
            get
            {
                return _SalesEmail;
            }
            set
            {
                _SalesEmail = value;
            }
        }

        public static string SalesTelephone
        {
            get
            {
                return _SalesTelephone;
            }
            set
            {
                _SalesTelephone = value;
            }
        }

        public static string SalesWebPage
        {
            get
            {
                return _SalesWebPage;
            }
            set
            {
                _SalesWebPage = value;
            }
        }

        public static string PrivacyPolicyURL
        {
            get
            {
                return _PrivacyPolicyURL;
            }
            set
            {
                _PrivacyPolicyURL = value;
            }
        }

        public static string PuchaseURL
        {
            get
            {
                return _PuchaseURL;
            }
            set
            {
                _PuchaseURL = value;
            }
        }

        public static string PuchaseUpgradeURL
        {
            get
            {
                return _PuchaseUpgradeURL;
            }
            set
            {
                _PuchaseUpgradeURL = value;
            }
        }

        public static string LicensedURL
        {
            get
            {
                return _LicensedURL;
            }
            set
            {
                _LicensedURL = value;
            }
        }

        public static string Forum
        {
            get
            {
                return _Forum;
            }
            set
            {
                _Forum = value;
            }
        }

        public static string SupportEmail
        {
            get
            {
                return _SupportEmail;
            }
            set
            {
                _SupportEmail = value;
            }
        }

        public static string SupportTelephone
        {
            get
            {
                return _SupportTelephone;
            }
            set
            {
                _SupportTelephone = value;
            }
        }

        public static string SupportWebPage
        {
            get
            {
                return _SupportWebPage;
            }
            set
            {
                _SupportWebPage = value;
            }
        }

        public static string SurveyEmail
        {
            get
            {
                return _SurveyEmail;
            }
            set
            {
                _SurveyEmail = value;
            }
        }

        public static string HelpFile
        {
            get
            {
                return _HelpFile;
            }
            set
            {
                _HelpFile = value;
            }
        }

        public static string AffiliateId
        {
            get
            {
                return _AffiliateId;
            }
            set
            {
                _AffiliateId = value;
            }
        }

        /// <summary>
        /// Backing fields for the properties above. The explicit false and null initializers match
        /// the defaults that C# gives static fields anyway, and every other string starts as null.
        /// </summary>
        private static bool _BetaVersion = false;
        private static string _SubProductName;
        private static bool _StandaloneVersion = false;
        private static DateTime? _CreatedDate = null;
        private static string _CopyrightName;
        private static string _CopyrightStartYear;
        private static string _CopyrightEndYear;
        private static string _CompanyWebSite;
        private static string _SalesEmail;
        private static string _SalesTelephone;
        private static string _SalesWebPage;
        private static string _PrivacyPolicyURL;
        private static string _PuchaseURL;
        private static string _PuchaseUpgradeURL;
        private static string _LicensedURL;
        private static string _Forum;
        private static string _SupportEmail;
        private static string _SupportTelephone;
        private static string _SupportWebPage;
        private static string _SurveyEmail;
        private static string _HelpFile;
        private static string _AffiliateId;
    }
}
