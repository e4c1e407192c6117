using System.IO;
using EventManagementUtil;
using EventManagementUtil.XMLLib.Objects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// EventManagementUtil's jobs that need no server.
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void GenerateHtmlContentHoldsAnImageAndATextCell()
        {
            ZENMETROLayoutSettings layout = Server.Layout(11);
            ZENMETROImageCell image = new ZENMETROImageCell();
            image.RowNo = 1;
            image.ColNo = 2;
            image.Width = 50;
            image.Height = 100;
            image.ItemPathOrURL = "\\Files\\Layouts\\11\\Monitors\\1\\logo.png";
            layout.ZENMETROCellArray.Add(image);

            string strHtml = layout.GenerateHTMLContent();

            Assert.Contains("Welcome 11", strHtml);
            Assert.Contains("logo.png", strHtml);
            Assert.Contains("function ReloadCellItem", strHtml);
        }
    }
}
