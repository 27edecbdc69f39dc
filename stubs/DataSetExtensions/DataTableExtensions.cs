// A stand-in for System.Data.DataSetExtensions, not that assembly: Mono's copy of it throws
// PlatformNotSupportedException from AsDataView, the one member SQL_Class calls, so the program
// compiles this file instead of referencing the assembly. The view is a plain DataView of the table.
namespace System.Data
{
    static class DataTableExtensions
    {
        public static DataView AsDataView(this DataTable table) => new DataView(table);
    }
}
