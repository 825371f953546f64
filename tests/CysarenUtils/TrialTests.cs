/*
 * Checks Trial's trial-period record, which is kept under an HKCU registry key and in the file
 * named by MirrorFile, against a clock the tests control. Each test builds fresh Trial objects on
 * the same path and calls Install to load or create the record. An altered, removed or backdated
 * record must leave the trial Failed.
 */
using System;
using System.IO;
using Cysaren.Utils;
using Microsoft.Win32;
using Xunit;

namespace Cysaren.Tests.CysarenUtils
{
    public class TrialTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own random key path and
        /// tests never see each other's records.
        /// </summary>
        private readonly string m_Path = @"Software\Cysaren.Tests\Trial" + Guid.NewGuid().ToString("N");
        private DateTime m_Now = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);

        private Trial NewTrial()
        {
            var vTrial = new Trial { UseHKeyLM = false, PathToEncSerialKey = m_Path, Enabled = true };
            // The lambda reads the field on every call, so moving m_Now forward also moves the
            // clock of trials built afterwards.
            vTrial.Clock = () => m_Now;
            return vTrial;
        }

        public void Dispose()
        {
            // Removes both stores. With false, DeleteSubKeyTree does nothing if the key is already
            // gone.
            File.Delete(NewTrial().MirrorFile);
            Registry.CurrentUser.DeleteSubKeyTree(m_Path, false);
        }

        [Fact]
        public void TrialRunsFromFirstStartAndExpiresAfterItsPeriod()
        {
            var vFirst = NewTrial();
            vFirst.Install();
            Assert.False(vFirst.Expired);
            Assert.Equal(Trial.TrialPeriodDays, vFirst.DaysLeft);

            m_Now = m_Now.AddDays(10);
            var vLater = NewTrial();
            vLater.Install();
            Assert.False(vLater.Expired);
            Assert.Equal(Trial.TrialPeriodDays - 10, vLater.DaysLeft);

            // This is now TrialPeriodDays + 10 days after the first start. The trial is expired
            // but its record is intact, so it is not Failed, and DaysLeft stops at zero.
            m_Now = m_Now.AddDays(Trial.TrialPeriodDays);
            var vExpired = NewTrial();
            vExpired.Install();
            Assert.True(vExpired.Expired);
            Assert.False(vExpired.Failed);
            Assert.Equal(0, vExpired.DaysLeft);
        }

        [Fact]
        public void AlteredRecordFails()
        {
            NewTrial().Install();
            using (var vKey = Registry.CurrentUser.OpenSubKey(m_Path, true))
            {
                char[] vRecord = ((string)vKey.GetValue("TrialInfo")).ToCharArray();
                // Swapping between 'A' and 'B' guarantees that the character changes.
                vRecord[30] = vRecord[30] == 'A' ? 'B' : 'A';
                vKey.SetValue("TrialInfo", new string(vRecord));
            }
            var vTrial = NewTrial();
            vTrial.Install();
            Assert.True(vTrial.Failed);
            Assert.True(vTrial.Expired);
        }

        [Fact]
        public void RemovedRegistryValueFails()
        {
            NewTrial().Install();
            using (var vKey = Registry.CurrentUser.OpenSubKey(m_Path, true))
                vKey.DeleteValue("TrialInfo");
            var vTrial = NewTrial();
            vTrial.Install();
            Assert.True(vTrial.Failed);
        }

        [Fact]
        public void ClockSetBackFails()
        {
            // The first start is at day 20; the clock then goes back to day 5, earlier than the
            // first Install saw.
            m_Now = m_Now.AddDays(20);
            NewTrial().Install();
            m_Now = m_Now.AddDays(-15);
            var vTrial = NewTrial();
            vTrial.Install();
            Assert.True(vTrial.Failed);
        }
    }
}
