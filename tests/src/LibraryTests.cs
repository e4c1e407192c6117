/*
 * Exercises EventManagementUtil without a server: HTML generation for layouts and single cells,
 * event and program playlists, the scheduler's triggers, file copying and zip extraction, saving
 * layout groups, and the error log. Layouts start from Server.Layout, so index 0 is always the
 * Welcome text cell, and the helpers here append event, program and media cells after it. Several
 * tests write files such as list.asx, source.txt, target.txt and layout.zip into the working
 * directory. That shared state is why tests in the assembly run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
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
        /// <summary>
        /// Places a cell in row 1 at the given column, 10 wide and 100 high, with its item path. It
        /// returns the same instance, so a constructor call can be wrapped inline.
        /// </summary>
        static T Cell<T>(T cell, int iCol, string strPath) where T : ZENMETROCellBase
        {
            cell.RowNo = 1;
            cell.ColNo = iCol;
            cell.Width = 10;
            cell.Height = 100;
            cell.ItemPathOrURL = strPath;
            return cell;
        }

        /// <summary>
        /// Builds a program that runs from start to one minute later with its time check enabled.
        /// It holds one item whose ID equals the program ID and whose file sits under layout 12's
        /// monitor 1 folder, whichever layout uses it.
        /// </summary>
        internal static ZENMETROEventProgramCell Program(int iProgramID, string strItem, DateTime start)
        {
            ZENMETROEventProgramCell program = new ZENMETROEventProgramCell();
            program.ProgramID = iProgramID;
            program.ProgramStartTime = start;
            program.ProgramEndTime = start.AddMinutes(1);
            program.IsTimeEnabled = true;
            ZENMETROEventItemCell item = new ZENMETROEventItemCell();
            item.EventItemId = iProgramID;
            item.EventItemFile = new ZENMETROEventItemCell();
            item.EventItemFile.ItemName = strItem;
            item.EventItemFile.ItemPathOrURL = "\\Files\\Layouts\\12\\Monitors\\1\\" + strItem;
            program.EventItemDetails.Add(item);
            return program;
        }

        /// <summary>
        /// Index 1 is the event cell Gala with EventId 7, holding program 8 that plays clip.wmv;
        /// index 2 is a standalone program 9 that plays song.wmv. The tests expect the playlists to
        /// be named after these IDs, EventPlaylist7.asx and ProgramPlaylist9.asx.
        /// </summary>
        static ZENMETROLayoutSettings LayoutWithEvent(int iLayoutID, DateTime start)
        {
            ZENMETROLayoutSettings layout = Server.Layout(iLayoutID);
            ZENMETROEventCell eventCell = Cell(new ZENMETROEventCell("Gala"), 2, string.Empty);
            eventCell.EventId = 7;
            eventCell.ProgramDetails.Add(Program(8, "clip.wmv", start));
            layout.ZENMETROCellArray.Add(eventCell);
            layout.ZENMETROCellArray.Add(Cell(Program(9, "song.wmv", start), 3, string.Empty));
            return layout;
        }

        [Fact]
        public void GenerateHtmlContentHoldsEveryCellAndWritesTheEventPlaylists()
        {
            ZENMETROLayoutSettings layout = LayoutWithEvent(12, DateTime.Now);
            // An item streamed from a secure address stays an address in the playlist.
            ((ZENMETROEventCell)layout.ZENMETROCellArray[1]).ProgramDetails[0].EventItemDetails[0].EventItemFile.ItemPathOrURL = "https://127.0.0.1/clip.wmv";
            // These cells cover a relative image path, a web page address, an absolute drive path
            // and a movie, in columns 4 to 7. The page must keep each file name or address.
            layout.ZENMETROCellArray.Add(Cell(new ZENMETROImageCell(), 4, "\\Files\\Layouts\\12\\Monitors\\1\\logo.png"));
            layout.ZENMETROCellArray.Add(Cell(new ZENMETROHtmlPageCell(), 5, "http://127.0.0.1/news"));
            layout.ZENMETROCellArray.Add(Cell(new ZENMETRODateCell(), 6, "C:\\App\\Files\\Layouts\\12\\Monitors\\1\\clock.swf"));
            layout.ZENMETROCellArray.Add(Cell(new DNBWMVMovieCell(), 7, "\\Files\\Layouts\\12\\Monitors\\1\\movie.wmv"));

            string strHtml = layout.GenerateHTMLContent();

            // The title passed to the ZENMETROEventCell constructor must still be in place after
            // generation.
            Assert.Equal("Gala", ((ZENMETROEventCell)layout.ZENMETROCellArray[1]).EventTitle);

            foreach (string strPart in new[] { "Welcome 12", "logo.png", "http://127.0.0.1/news", "clock.swf", "movie.wmv", "EventPlaylist7.asx", "ProgramPlaylist9.asx" })
            {
                Assert.Contains(strPart, strHtml);
            }
            // The playlists are written to disk during GenerateHTMLContent, in the folder for
            // monitor 1 of layout 12.
            string strFolder = ZENMETROPath.GetPlaylistFilePath("1", 12);
            // The surrounding quotes check that the secure address appears whole, as a quoted
            // value.
            Assert.Contains("\"https://127.0.0.1/clip.wmv\"", File.ReadAllText(Path.Combine(strFolder, "EventPlaylist7.asx")));
            Assert.Contains("song.wmv", File.ReadAllText(Path.Combine(strFolder, "ProgramPlaylist9.asx")));
        }

        [Fact]
        public void APixelLayoutPlacesRowsBelowRowsWithoutAFirstColumnOrMissing()
        {
            ZENMETROLayoutSettings layout = Server.Layout(20);
            // With pixel scaling, a row's top is expected to come from the heights of the rows
            // above it.
            layout.GeneralLayoutProperties.GridCellScaleInPixels = true;
            // Row 1 has its cell in column 2 only, row 2 has none, row 3 comes below both.
            layout.ZENMETROCellArray[0].ColNo = 2;
            layout.ZENMETROCellArray[0].Height = 120;
            ZENMETROCellBase below = Server.Layout(20).ZENMETROCellArray[0];
            below.RowNo = 3;
            layout.ZENMETROCellArray.Add(below);

            string strHtml = layout.GenerateHTMLContent();

            // Row 3 is expected to start at 120 px: the height of row 1's only cell, which sits in
            // column 2, plus nothing for the empty row 2.
            Assert.Contains("top: 120px;", strHtml);
        }

        [Fact]
        public void TextCellsRenderWithoutAFontWithBracesAndWhenTooSmallToFit()
        {
            // Fresh: no FontInfo yet.
            ZENMETROCellBase fresh = new ZENMETROCellBase();
            fresh.CellText = "fresh";
            Assert.Contains("fresh", fresh.GenerateHTMLContent());

            ZENMETROCellBase scrolling = Server.Layout(19).ZENMETROCellArray[0];
            // The braces must come through literally, inside the marquee, rather than being read
            // as format placeholders.
            scrolling.CellText = "Price {5} today";
            scrolling.Scrolable = true;
            scrolling.ScrollType = ZENMETROScrollType.RIGHT_2_LEFT;
            Assert.Contains("Price {5} today</marquee>", scrolling.GenerateHTMLContent());

            // Three lines in 2 pixels: no size fits, the smallest is used.
            ZENMETROCellBase fitted = Server.Layout(19).ZENMETROCellArray[0];
            fitted.CellText = "one<br>two<br>three";
            fitted.Height = 2;
            fitted.IsMeasurementInPixel = true;
            fitted.FitTextToCell = true;
            // A height of 2 pixels, measured in pixels with fitting on, drives the size search
            // down to its floor of 1 px.
            Assert.Contains("font-size:1px", fitted.GenerateHTMLContent());
        }

        [Fact]
        public void SchedulerInitialisesThenTriggersTheStartOfAProgram()
        {
            // The program starts 2 seconds from now. The event cell gets a date window from now to
            // a day ahead, so it is active today.
            ZENMETROLayoutSettings layout = LayoutWithEvent(13, DateTime.Now.AddSeconds(2));
            ((ZENMETROEventCell)layout.ZENMETROCellArray[1]).EnableDate = true;
            ((ZENMETROEventCell)layout.ZENMETROCellArray[1]).StartDate = DateTime.Now;
            ((ZENMETROEventCell)layout.ZENMETROCellArray[1]).EndDate = DateTime.Now.AddDays(1);
            List<string> events = new List<string>();
            EMScheduler scheduler = new EMScheduler(layout);
            // Initialization must be raised before any trigger, so events[0] is init.
            scheduler.On_Initialization += info => events.Add("init");
            // The event's own start, due at once, finds a handler that fails; the program's start
            // still follows.
            scheduler.Scheduled_DateTime_Happened += (sender, e) =>
            {
                // The list is locked because triggers may arrive on other threads while the test
                // thread reads it.
                lock (events) events.Add(e.TriggerType + " " + e.TriggerInfo.ScheduleData.PlaylistFileName);
                if (e.TriggerInfo.ScheduleData.PlaylistFileName.EndsWith("EventPlaylist7.asx") && e.TriggerType == EM_TRIGGER_TYPE.START)
                {
                    throw new InvalidOperationException("handler failed");
                }
            };
            scheduler.StartScheduling();
            // Polls up to 50 times at 100 ms, about 5 seconds, for the program's start, which is
            // due about 2 seconds in.
            for (int i = 0; i < 50 && !events.Any(e => e.StartsWith("START") && e.EndsWith("ProgramPlaylist9.asx")); i++)
            {
                Thread.Sleep(100);
            }
            // Stopping before the assertions keeps later triggers from changing the list.
            scheduler.Stop();
            Assert.Equal("init", events[0]);
            Assert.Contains(events, e => e.StartsWith("START") && e.EndsWith("EventPlaylist7.asx"));
            Assert.Contains(events, e => e.StartsWith("START") && e.EndsWith("ProgramPlaylist9.asx"));
        }

        [Fact]
        public void ASchedulerStoppedWhileAnotherIsMadeTriggersNothingMore()
        {
            List<string> events = new List<string>();
            // Both schedulers have a program 2 seconds away, but only the first is ever started.
            EMScheduler first = new EMScheduler(LayoutWithEvent(17, DateTime.Now.AddSeconds(2)));
            first.Scheduled_DateTime_Happened += (sender, e) => { lock (events) events.Add(e.TriggerType.ToString()); };
            first.StartScheduling();
            EMScheduler second = new EMScheduler(LayoutWithEvent(18, DateTime.Now.AddSeconds(2)));
            // The second scheduler is constructed while the first runs; stopping the first
            // afterwards must still silence it.
            first.Stop();
            // Three seconds passes the program start at 2 seconds, so any surviving trigger would
            // have fired by now.
            Thread.Sleep(3000);
            Assert.Empty(events);
        }

        [Fact]
        public void PlaylistWrittenToAFileReadsBackTheSameItems()
        {
            ZENMETROPlayList playList = new ZENMETROPlayList();
            playList.PlayListItems.Add(new ZENMETROPlayListItem("one", "a.wmv"));
            playList.PlayListItems.Add(new ZENMETROPlayListItem("two", "b.wmv"));
            // Writes list.asx in the working directory; the file is then parsed back from its
            // text.
            playList.CreatePlaylistFile("list.asx");

            ZENMETROPlayList read = ZENMETROPlayList.FromString(File.ReadAllText("list.asx"));

            // The titles must come back in the order they were added.
            Assert.Equal(new[] { "one", "two" }, read.PlayListItems.Cast<ZENMETROPlayListItem>().Select(i => i.Title));
        }

        [Fact]
        public void FilesAreCopiedAndZipsExtractedInsideTheFolderOnly()
        {
            File.WriteAllText("source.txt", "copied");
            File.Delete("target.txt");
            EMFileUtility copier = new EMFileUtility("source.txt", "target.txt");
            EMFileUtilityEventArgs result = null;
            // The copy runs asynchronously and reports through Copy_Completed; the loop waits up
            // to about 2.5 seconds for it.
            copier.Copy_Completed += (sender, e) => result = e;
            copier.StartCopy();
            for (int i = 0; i < 50 && result == null; i++)
            {
                Thread.Sleep(50);
            }
            // On failure the assertion shows the copier's own error message.
            Assert.True(result.WasSuccessfull, result.ErrorMessage);
            Assert.Equal("copied", File.ReadAllText("target.txt"));

            string strFolder = Path.Combine(Path.GetTempPath(), "unzip" + Guid.NewGuid().ToString("N"));
            // Three entries: a normal page, a desktop.ini, and one whose path climbs out of the
            // target folder. Each entry's content is its own name, so an extracted file can be
            // checked against its entry.
            using (ZipArchive zip = ZipFile.Open("layout.zip", ZipArchiveMode.Create))
            {
                foreach (string strEntry in new[] { "14/Default.html", "14/desktop.ini", "../escaped.html" })
                {
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(strEntry).Open()))
                    {
                        writer.Write(strEntry);
                    }
                }
            }
            // Only the normal page may be written. desktop.ini is left out, the climbing entry
            // must not land in the temp folder above strFolder, and the zip itself is gone
            // afterwards.
            EMFileUtility.UnZipFiles("layout.zip", strFolder, null, true);
            Assert.Equal("14/Default.html", File.ReadAllText(Path.Combine(strFolder, "14", "Default.html")));
            Assert.False(File.Exists(Path.Combine(strFolder, "14", "desktop.ini")));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "escaped.html")));
            Assert.False(File.Exists("layout.zip"));
        }

        [Fact]
        public void LayoutGroupsSavedLoadBackWithTheSelection()
        {
            ZENMETROLayoutGroupCollection groups = new ZENMETROLayoutGroupCollection();
            foreach (string strName in new[] { "Morning", "Evening" })
            {
                ZENMETROLayoutGroup group = new ZENMETROLayoutGroup();
                group.Name = strName;
                ZENMETROLayoutViewSettings item = new ZENMETROLayoutViewSettings();
                item.Layout = Server.Layout(15);
                group.LayoutViewSettingsCollection.Add(item);
                groups.Add(group);
            }
            // Only the second group is marked, so the loaded collection must report Evening as
            // selected.
            groups[1].Selected = true;
            // Save and Load use the collection's own storage, which this test overwrites.
            groups.Save();

            ZENMETROLayoutGroupCollection loaded = ZENMETROLayoutGroupCollection.Load();

            // Group order, the selection and the nested layout ID must all survive the round trip.
            Assert.Equal(new[] { "Morning", "Evening" }, loaded.ToArray().Select(g => g.Name));
            Assert.Equal("Evening", loaded.GetSelectedLayoutGroup().Name);
            Assert.Equal(15, loaded[0].LayoutViewSettingsCollection[0].Layout.LayoutID);
        }

        [Fact]
        public void ErrorsAreAppendedToTheLogBesideTheExecutable()
        {
            // The log is expected beside the test executable, under the name ErrorLog.txt.
            string strLog = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "ErrorLog.txt");
            // A new GUID makes the message unique, so the check finds this run's entry even when
            // the log already holds earlier ones.
            string strMessage = "test error " + Guid.NewGuid();
            ErrorManager.Log(LOG_TYPE.ERROR, strMessage, 42);
            // Code 42 is expected to appear in the text as Error Code :42.
            Assert.Contains("Error Code :42", File.ReadAllText(strLog));
            Assert.Contains(strMessage, File.ReadAllText(strLog));
        }
    }
}
