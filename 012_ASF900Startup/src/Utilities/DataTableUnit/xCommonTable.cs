namespace ASF900Startup.Utilities.DataTableUnit
{
    using System.Data;

    /// <summary>
    /// Set-up shared by every table of the wizard.
    /// </summary>
    internal class xCommonTable
    {
        private static xCommonTable instance = null;

        public static xCommonTable Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new xCommonTable();
                }
                return (instance);
            }
        }

        /// <summary>
        /// Empties the table, keeping its columns.
        /// </summary>
        public void dTableInit(DataTable dTable)
        {
            dTable.Rows.Clear();
        }
    }
}
