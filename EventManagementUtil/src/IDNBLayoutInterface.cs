/*
 * Contract for types that produce their HTML content as a string; it is internal to this assembly.
 */
namespace EventManagementUtil
{
    interface IDNBLayoutInterface
    {
        string GenerateHTMLContent();
    }
}
