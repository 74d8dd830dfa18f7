/*
 * Defines the column layout of an area-to-camera link table and applies it to a DataTable the
 * caller supplies. Callers take the shared instance from Instance and call
 * AreaLinkedCameraInfoTableRegist once on an empty table. That call adds nine typed columns named
 * by the constants below and then hands the table to xCommonTable.Instance.dTableInit.
 */
namespace ASF900Startup.Utilities.DataTableUnit
{
    using System.Data;



    internal class AreaLinkedCameraInfoTable
    {
        private static AreaLinkedCameraInfoTable instance = null;

        public static AreaLinkedCameraInfoTable Instance
        {
            get
            {
                // The instance is built lazily on first use and reused afterwards.
                if (instance == null)
                {
                    instance = new AreaLinkedCameraInfoTable();
                }

                return (instance);
            }
        }

        public const string AC_LINKED_ID = "AcLinkedId";
        public const string AC_GUID = "AcGuid";
        public const string AC_AREA_ID = "AcAreaId";
        public const string AC_ORDER_NO = "AcOrderNo";
        public const string AC_DELETE_FLG = "AcDeleteFlg";
        public const string AC_CREATE_USER = "AcCreateUser";
        public const string AC_CREATE_TIME = "AcCreateTime";
        public const string AC_UPDATE_USER = "AcUpdateUser";
        public const string AC_UPDATE_TIME = "AcUpdateTime";

        /// <summary>
        /// Adding the same columns twice to one table throws DuplicateNameException, so this runs
        /// once per table.
        /// </summary>
        public void AreaLinkedCameraInfoTableRegist(DataTable dt)
        {
            dt.Columns.Add(AC_LINKED_ID, typeof(long));
            // A link row carries AcGuid as a string and its area id as a short, and its time
            // columns are strings, as in the area table.
            dt.Columns.Add(AC_GUID, typeof(string));
            dt.Columns.Add(AC_AREA_ID, typeof(short));
            dt.Columns.Add(AC_ORDER_NO, typeof(short));
            dt.Columns.Add(AC_DELETE_FLG, typeof(short));
            dt.Columns.Add(AC_CREATE_USER, typeof(string));
            dt.Columns.Add(AC_CREATE_TIME, typeof(string));
            dt.Columns.Add(AC_UPDATE_USER, typeof(string));
            dt.Columns.Add(AC_UPDATE_TIME, typeof(string));

            this.AreaLinkedCameraInfoTableInit(dt);

        }

        /// <summary>
        /// This only forwards to the shared init step; calling it alone does not add columns.
        /// </summary>
        public void AreaLinkedCameraInfoTableInit(DataTable dt)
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
