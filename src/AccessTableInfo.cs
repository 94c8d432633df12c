/*
 * Pairs an Access table name with an output row number, and the constructor sets both together.
 */
namespace Talrilia.Projects.NorreTor
{
    public struct AccessTableInfo
    {
        public string mstrTableName;
        public int miOutputRow;

        public AccessTableInfo(string strTableName, int OutputRow)
        {
            mstrTableName = strTableName;
            miOutputRow = OutputRow;
        }

    }
}
