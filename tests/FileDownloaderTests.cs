/*
 * Tests FileDownloader against LocalServer. Each download is awaited through its completion
 * callback before the saved file, the success flag and the error text are checked.
 */
using VersionCheck;
using Xunit;

public class FileDownloaderTests
{
    /// <summary>
    /// The callback sets the event. The 30-second wait keeps a hung download from blocking the run,
    /// and the assertion fails the test on timeout.
    /// </summary>
    static FileDownloader Download(string url, string path)
    {
        var finished = new ManualResetEventSlim();
        FileDownloader downloader = FileDownloader.DownloadFile(url, path, () => finished.Set());
        Assert.True(finished.Wait(TimeSpan.FromSeconds(30)));
        Assert.True(downloader.isDone);
        return downloader;
    }

    [Fact]
    public void DownloadFileSavesIntoANewFolderAndReportsTheOutcome()
    {
        // The GUID folder does not exist yet, so this checks that DownloadFile creates missing
        // folders.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "updates");
        FileDownloader ok = Download(LocalServer.Url + "pack.zip", Path.Combine(dir, "pack.zip"));
        Assert.True(ok.isSuccess);
        // The server echoes "GET /pack.zip " because a GET has an empty body.
        Assert.Equal("GET /pack.zip ", File.ReadAllText(Path.Combine(dir, "pack.zip")));

        FileDownloader missing = Download(LocalServer.Url + "missing", Path.Combine(dir, "missing.zip"));
        Assert.False(missing.isSuccess);
        Assert.NotEmpty(missing.error);

        // An empty URL must throw ArgumentNullException from the call itself, even though it is
        // not null.
        Assert.Throws<ArgumentNullException>(() => FileDownloader.DownloadFile("", Path.Combine(dir, "x"), null));
    }
}
