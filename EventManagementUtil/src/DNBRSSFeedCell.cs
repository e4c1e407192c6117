namespace EventManagementUtil
{
    /// <summary>
    /// Class to manage RSS feeds cell
    /// </summary>
    public class DNBRSSFeedCell : ZENMETROEventItemCell
    {
        /// <summary>
        /// Leaves CellType and the other inherited settings as the base class sets them.
        /// </summary>
        public DNBRSSFeedCell()
        {
        }
    }
}
