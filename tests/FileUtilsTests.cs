/*
 * Tests FileUtils' read helpers on a local file read in a named encoding and on HTTP GET and POST
 * against LocalServer, including how each reacts to a missing file or a 404.
 */
using System.Net;
using System.Text;
using VersionCheck;
using Xunit;

public class FileUtilsTests
{
    [Fact]
    public void GetLocalDataByPathReadsInTheNamedEncodingAndGivesEmptyForAMissingFile()
    {
        string path = Path.GetTempFileName();
        // Encoding.Unicode writes UTF-16 little-endian with a byte-order mark, which matches the
        // "utf-16" name passed below. The non-ASCII text would not survive a wrong decoding.
        File.WriteAllText(path, "版本 1.2", Encoding.Unicode);
        Assert.Equal("版本 1.2", FileUtils.GetLocalDataByPath(path, "utf-16"));
        File.Delete(path);
        // Once the file is deleted, the same call must return empty rather than throw.
        Assert.Equal(string.Empty, FileUtils.GetLocalDataByPath(path, "utf-16"));
    }

    [Fact]
    public void GetDataByUrlGetsTheReplyAndGivesEmptyWhenTheRequestFails()
    {
        Assert.Equal("GET /version ", FileUtils.GetDataByUrl(LocalServer.Url + "version", "utf-8"));
        // The GET overload turns the 404 into an empty string. The POST overload below lets the
        // WebException out.
        Assert.Equal(string.Empty, FileUtils.GetDataByUrl(LocalServer.Url + "missing", "utf-8"));
    }

    [Fact]
    public void GetDataByUrlPostsTheFormDataAndThrowsOn404()
    {
        Assert.Equal("POST /check v=1.2&os=win", FileUtils.GetDataByUrl(LocalServer.Url + "check", "v=1.2&os=win", "utf-8"));
        Assert.Throws<WebException>(() => FileUtils.GetDataByUrl(LocalServer.Url + "missing", "v=1", "utf-8"));
    }

    [Fact]
    public void OpenReadWithHttpsPostsAndReturnsTheReply()
    {
        // OpenReadWithHttps is an instance method and posts the form data even to a plain http
        // URL.
        Assert.Equal("POST /check v=1.2", new FileUtils().OpenReadWithHttps(LocalServer.Url + "check", "v=1.2", "utf-8"));
    }
}
