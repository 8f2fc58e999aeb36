// Stand-in for the report engine's COM server (see shared PLAN): the handler type of its
// AfterMasterMoveNext event, with the interop's name and signature.
namespace axlr
{
	/// <summary>
	/// Raised after the engine moves a master to its next row, before it writes that row's details.
	/// </summary>
	public delegate void IXLReportEvents_AfterMasterMoveNextEventHandler(XLRDatasource Master, XLRDatasource Detail, ref object Param);
}
