#if (!PC_VERSION)
using System.Data.SqlClient;
#endif

using LanlaNex;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes;

namespace MisaNia
{
    public partial class Report : ReportTemplate
    {
        #region Production Load Detail

        public partial class DetailLoadColumn
        {
            protected string cColumnHeaderName = string.Empty;

            public DetailLoadColumn Clone(bool pBlankIfZero = false)
            {
                return new DetailLoadColumn
                {
                    BlankIfZero = pBlankIfZero,
                    ColumnTableName = this.ColumnTableName,
                    cColumnHeaderName = this.cColumnHeaderName,
                    ColumnSizeMultiplier = this.ColumnSizeMultiplier,
                    StringFormat = this.StringFormat,
                    ColumnAlignment = this.ColumnAlignment
                };
            }
        }

        #endregion
    }
}
