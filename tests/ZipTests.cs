/*
 * Tests ZipUtils and IonicZip. Files compressed relative to a root folder must come back at the
 * same relative paths, and unzip progress must stay between 0 and 100. Bad arguments must throw,
 * and so must an entry whose path leads outside the target folder.
 */
using System.IO.Compression;
using Ionic.Zip;
using VersionCheck;
using Xunit;

public class ZipTests
{
    /// <summary>
    /// Each call gives a new folder under the temp path, so tests share no files.
    /// </summary>
    static string NewDir()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    }

    [Fact]
    public void CompressThenDeCompressGivesBackTheFilesAtTheirRootRelativePaths()
    {
        string root = NewDir();
        File.WriteAllText(Path.Combine(root, "a.txt"), "a");
        Directory.CreateDirectory(Path.Combine(root, "sub2"));
        File.WriteAllText(Path.Combine(root, "sub2", "c.txt"), "c");
        Directory.CreateDirectory(Path.Combine(root, "sub"));
        File.WriteAllText(Path.Combine(root, "sub", "b.txt"), "b");
        string zip = Path.Combine(NewDir(), "pack.zip");
        // The list mixes two files and a whole folder. Stripping the root from each path keeps
        // sub2/c.txt and sub/b.txt in their subfolders.
        ZipUtils.Compress(zip, new[] { Path.Combine(root, "a.txt"), Path.Combine(root, "sub2", "c.txt"), Path.Combine(root, "sub") }, root);

        var progress = new List<long>();
        // List<T> is not thread-safe, so the lock protects it if progress is raised from several
        // threads. The handler is removed afterwards so later unzips do not feed it.
        IonicZip.ProgressEvent onUnzip = p => { lock (progress) progress.Add(p); };
        IonicZip.Unzipping += onUnzip;
        string output = NewDir();
        ZipUtils.DeCompress(zip, output);
        // A second unzip into the same folder must not throw when the files already exist.
        ZipUtils.DeCompress(zip, output);
        IonicZip.Unzipping -= onUnzip;

        Assert.Equal("a", File.ReadAllText(Path.Combine(output, "a.txt")));
        Assert.Equal("c", File.ReadAllText(Path.Combine(output, "sub2", "c.txt")));
        Assert.Equal("b", File.ReadAllText(Path.Combine(output, "sub", "b.txt")));
        Assert.NotEmpty(progress);
        Assert.All(progress, p => Assert.InRange(p, 0, 100));
    }

    [Fact]
    public void BadArgumentsThrow()
    {
        string dir = NewDir();
        // Assert.Throws needs exactly Exception, not a subclass. The three cases are a missing
        // archive, a non-.zip name and an empty file list.
        Assert.Throws<Exception>(() => ZipUtils.DeCompress(Path.Combine(dir, "none.zip"), dir));
        Assert.Throws<Exception>(() => ZipUtils.Compress(Path.Combine(dir, "a.rar"), new[] { dir }, dir));
        Assert.Throws<Exception>(() => ZipUtils.Compress(Path.Combine(dir, "a.zip"), new string[0], dir));
    }

    [Fact]
    public void DeCompressRefusesAnEntryOutsideTheFolder()
    {
        string dir = NewDir();
        string zip = Path.Combine(dir, "evil.zip");
        using (ZipArchive archive = System.IO.Compression.ZipFile.Open(zip, ZipArchiveMode.Create))
        {
            // From output, "../x.txt" resolves to dir itself.
            using (var writer = new StreamWriter(archive.CreateEntry("../x.txt").Open())) writer.Write("x");
        }
        string output = Path.Combine(dir, "out");
        Assert.Throws<Exception>(() => IonicZip.DeCompress(zip, output));
        // Nothing may be written outside output before the throw.
        Assert.False(File.Exists(Path.Combine(dir, "x.txt")));
    }
}
