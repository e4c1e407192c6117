/*
 * Supplies an empty abstract base for the request types to derive from.
 */
namespace IxneVioWebServiceImpl.Requests
{
    public abstract class IxneVioReqBase
    {
    }
}
