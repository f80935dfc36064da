/*
 * Checks that a locked cache file starts empty and that each write replaces its content rather
 * than adding to it. It also checks that a second open fails with IOException while the first
 * stream is held, and that the data survives closing and reopening.
 */
using System;
using System.IO;
using Xunit;

namespace Teldetix.Tests
{
    [Collection("server")]
    public class FileDataManagerTests
    {
        [Fact]
        public void CacheFileIsReadRewrittenAndLockedUntilDisposed()
        {
            // The GUID keeps the name unique, so no file left by an earlier run can exist, which
            // the null read below relies on.
            var fileName = "test-" + Guid.NewGuid();
            try
            {
                using (var data = FileDataManager.GetLockedFileStream(fileName, FileAccess.ReadWrite))
                {
                    Assert.Null(data.ReadData<string[]>());
                    data.WriteData(new[] { "first", "second" });
                    data.WriteData(new[] { "third" });
                    Assert.Equal(new[] { "third" }, data.ReadData<string[]>());
                    Assert.Throws<IOException>(() => FileDataManager.GetLockedFileStream(fileName, FileAccess.ReadWrite));
                }
                // Reopening succeeds only because disposing the first stream released its lock.
                using (var data = FileDataManager.GetLockedFileStream(fileName, FileAccess.ReadWrite))
                    Assert.Equal(new[] { "third" }, data.ReadData<string[]>());
            }
            finally
            {
                File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "N'counter", "N'table", fileName));
            }
        }
    }
}
