/*
 * Defines the column layout of an area table and applies it to a DataTable the caller supplies. A
 * caller takes the shared instance from Instance and calls AreaInfoTableRegist once on an empty
 * table. That call adds ten typed columns named by the constants below and then passes the table
 * to xCommonTable.Instance.dTableInit for the setup shared by the other table classes.
 */
namespace ASF900Startup.Utilities.DataTableUnit
{
    using System.Data;



    internal class AreaInfoTable
    {
        private static AreaInfoTable instance = null;

        public static AreaInfoTable Instance
        {
            get
            {
                // The instance is created on first access and then reused, so every caller gets
                // the same object.
                if (instance == null)
                {
                    instance = new AreaInfoTable();
                }

                return (instance);
            }
        }

        public const string AREA_INFO_ID = "AreaInfoId";
        public const string AREA_ID = "AreaId";
        public const string AREA_NAME = "AreaName";
        public const string AREA_DET_STS = "AreaDetSts";
        public const string AREA_ORDER_NO = "AreaOrderNo";
        public const string AREA_DELETE_FLG = "AreaDeleteFlg";
        public const string AREA_CREATE_USER = "AreaCreateUser";
        public const string AREA_CREATE_TIME = "AreaCreateTime";
        public const string AREA_UPDATE_USER = "AreaUpdateUser";
        public const string AREA_UPDATE_TIME = "AreaUpdateTime";

        /// <summary>
        /// Calling this a second time on the same table throws DuplicateNameException, because the
        /// column names are already present.
        /// </summary>
        public void AreaInfoTableRegist(DataTable dt)
        {
            dt.Columns.Add(AREA_INFO_ID, typeof(long));
            dt.Columns.Add(AREA_ID, typeof(short));
            dt.Columns.Add(AREA_NAME, typeof(string));
            dt.Columns.Add(AREA_DET_STS, typeof(short));
            dt.Columns.Add(AREA_ORDER_NO, typeof(short));
            dt.Columns.Add(AREA_DELETE_FLG, typeof(short));
            dt.Columns.Add(AREA_CREATE_USER, typeof(string));
            // The create and update times are stored as strings, not DateTime, so values are kept
            // as whatever text the caller writes.
            dt.Columns.Add(AREA_CREATE_TIME, typeof(string));
            dt.Columns.Add(AREA_UPDATE_USER, typeof(string));
            dt.Columns.Add(AREA_UPDATE_TIME, typeof(string));

            this.AreaInfoTableInit(dt);

        }

        /// <summary>
        /// This only forwards to the shared init step and adds no columns, so calling it alone
        /// leaves the table without this layout.
        /// </summary>
        public void AreaInfoTableInit(DataTable dt)
        {
            this.commonTableInit(dt);
        }


        //----------------共通-----------------------//
        private void commonTableInit(DataTable dTable)
        {
            xCommonTable.Instance.dTableInit(dTable);
        }
    }
}
