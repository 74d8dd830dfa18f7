/*
 * Builds and fills two license tables that are held as static fields of MainWindow. licTableRegist
 * and licInfoTableRegist add typed columns to a given DataTable and hand it to
 * xCommonTable.Instance.dTableInit. licenseTableAdd and licenseInfoTableAdd then append rows to
 * MainWindow.licTable and MainWindow.licInfoTable, using the same column-name constants. The
 * register step must already have run on those MainWindow tables before any add, because writing
 * to a column that does not exist throws. ucLicenseTabChangeEnable reads the activation flags back
 * from MainWindow.licTable.
 */
namespace ASF900Startup.Utilities.DataTableUnit
{
    using System.Data;
    using System;



    internal class LicInfoTable
    {
        private static LicInfoTable instance = null;

        public static LicInfoTable Instance
        {
            get
            {
                // One shared instance is built on first access.
                if (instance == null)
                {
                    instance = new LicInfoTable();
                }

                return (instance);
            }
        }

        public const string LIC_REG_KEY = "RegKey";
        public const string LIC_MODEL_NAME = "ModelName";
        public const string LIC_ACT_STS = "ActSts";
        public const string LIC_REG_NO = "RegNum";
        public const string LIC_ACT_FLAG = "ActFlag";

        /// <summary>
        /// Adds five columns: all are strings except the boolean ActFlag, which
        /// ucLicenseTabChangeEnable filters on.
        /// </summary>
        public void licTableRegist(DataTable dt)
        {
            dt.Columns.Add(LIC_REG_KEY, typeof(string));
            dt.Columns.Add(LIC_MODEL_NAME, typeof(string));
            dt.Columns.Add(LIC_ACT_STS, typeof(string));
            dt.Columns.Add(LIC_REG_NO, typeof(string));
            dt.Columns.Add(LIC_ACT_FLAG, typeof(bool));

            this.licTableInit(dt);
        }

        public const string LIC_INF_SEQ = "Seq";
        public const string LIC_INF_KEY = "LicenseKey";
        public const string LIC_INF_KEYSTATE = "LicenseKeyState";
        public const string LIC_INF_PRODUCT = "Product";
        public const string LIC_INF_NAME = "LicenseName";
        public const string LIC_INF_CHNUM = "ChNumber";
        public const string LIC_INF_EXPDATE = "ExpirationDate";
        public const string LIC_INF_CRUSER = "CreateUser";
        public const string LIC_INF_CRDATE = "CreateDateTime";
        public const string LIC_INF_UPUSER = "UpdateUser";
        public const string LIC_INF_UPDATE = "UpdateDateTime";

        public void licInfoTableRegist(DataTable dt)
        {
            dt.Columns.Add(LIC_INF_SEQ, typeof(int));
            dt.Columns.Add(LIC_INF_KEY, typeof(string));
            dt.Columns.Add(LIC_INF_KEYSTATE, typeof(short));
            dt.Columns.Add(LIC_INF_PRODUCT, typeof(string));
            dt.Columns.Add(LIC_INF_NAME, typeof(string));
            dt.Columns.Add(LIC_INF_CHNUM, typeof(short));
            // Three columns are typed DateTime, so the string arguments that licenseInfoTableAdd
            // passes for them are converted when the value is assigned, and text that does not
            // parse as a date throws there.
            dt.Columns.Add(LIC_INF_EXPDATE, typeof(DateTime));
            dt.Columns.Add(LIC_INF_CRUSER, typeof(string));
            dt.Columns.Add(LIC_INF_CRDATE, typeof(DateTime));
            dt.Columns.Add(LIC_INF_UPUSER, typeof(string));
            dt.Columns.Add(LIC_INF_UPDATE, typeof(DateTime));

            this.licInfoTableInit(dt);
        }

        public void licTableInit(DataTable dt)
        {
            this.commonTableInit(dt);
        }
        public void licInfoTableInit(DataTable dt)
        {
            this.commonTableInit(dt);
        }
        //----------------共通-----------------------//
        private void commonTableInit(DataTable dTable)
        {
            xCommonTable.Instance.dTableInit(dTable);
        }

        public void licenseTableAdd
            ( string key
            , string name
            , string sts
            , string regno
            , bool flag)
        {
            // The row comes from the MainWindow table, not from a table passed in, so the schema
            // it needs comes from an earlier licTableRegist on that table.
            DataRow dr = MainWindow.licTable.NewRow();

            dr[LicInfoTable.LIC_REG_KEY] = key;
            dr[LicInfoTable.LIC_MODEL_NAME] = name;
            dr[LicInfoTable.LIC_ACT_STS] = sts;
            dr[LicInfoTable.LIC_REG_NO] = regno;
            dr[LicInfoTable.LIC_ACT_FLAG] = flag;

            // NewRow only creates a detached row; the row joins the table here.
            MainWindow.licTable.Rows.Add(dr);

            return;

        }

        public void licenseInfoTableAdd
            ( int seq
            , string key
            , short keystate
            , string product
            , string name
            , short chnum
            , string expdate
            , string cuser
            , string cdate
            , string upuser
            , string update)
        {
            DataRow dr = MainWindow.licInfoTable.NewRow();

            dr[LIC_INF_SEQ] = seq;
            dr[LIC_INF_KEY] = key;
            dr[LIC_INF_KEYSTATE] = keystate;
            dr[LIC_INF_PRODUCT] = product;
            dr[LIC_INF_NAME] = name;
            dr[LIC_INF_CHNUM] = chnum;
            // An empty string skips the assignment and leaves that column DBNull. Any other text
            // for the three date columns is converted to DateTime as it is assigned.
            if (expdate != string.Empty)
            {
                dr[LIC_INF_EXPDATE] = expdate;
            }
            if (cuser != string.Empty)
            {
                dr[LIC_INF_CRUSER] = cuser;
            }
            if (cdate != string.Empty)
            {
                dr[LIC_INF_CRDATE] = cdate;
            }
            if (upuser != string.Empty)
            {
                dr[LIC_INF_UPUSER] = upuser;
            }
            if (update != string.Empty)
            {
                dr[LIC_INF_UPDATE] = update;
            }

            MainWindow.licInfoTable.Rows.Add(dr);

            return;

        }

        public bool ucLicenseTabChangeEnable()
        {
            bool ret = true;
            DataRow[] rows;

            // "ActFlag" here is the literal value of LIC_ACT_FLAG. The method returns false when
            // at least one row has ActFlag false. An empty table, or one where every row is true,
            // gives true.
            rows = MainWindow.licTable.Select("ActFlag = false");
            if (rows.Length != 0)
            {
                ret = false;
            }
            return (ret);
        }


    }


}
