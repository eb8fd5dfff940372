/*
 * Checks the display's small helpers: weight conversion from grams and the Chinese unit names,
 * phone masking, typed INI reads with defaults, a worker that stops taking tasks, and enum parsing
 * by name.
 */
using System;
using System.IO;
using System.Threading;
using Com.Garnolix.Pos.Common;
using Com.Garnolix.Pos.Concurrency;
using Com.Garnolix.Pos.Config;
using Com.Garnolix.Pos.Enums;
using Xunit;

namespace Pos.Display.Tests
{
    public class ScreenRulesTests
    {
        /// <summary>
        /// 1234.5 g gives 1.2345 kg, expected as 1.235, then 1234.5/500 = 2.469 and 1234.5/50 =
        /// 24.69. In grams the expected 1235 means a halfway value rounds up, not to even.
        /// NotDefined returns the grams unchanged and an empty unit name.
        /// </summary>
        [Theory]
        [InlineData(EWeightUnit.Kilogram, "1.235", "千克")]
        [InlineData(EWeightUnit.Gram, "1235", "克")]
        [InlineData(EWeightUnit.HalfKilogram, "2.469", "斤")]
        [InlineData(EWeightUnit.FiftyGrams, "24.69", "两")]
        [InlineData(EWeightUnit.NotDefined, "1234.5", "")]
        public void WeightsConvertFromGramsToEachUnit(EWeightUnit unit, string expected, string chinese)
        {
            Assert.Equal(decimal.Parse(expected), WeightConverter.CalculateConversionWeight(1234.5m, unit));
            Assert.Equal(chinese, WeightConverter.ConvertToChineseUnit(unit));
        }

        [Fact]
        public void PhoneNumbersAreMaskedWhenLongEnough()
        {
            // Eleven digits keep the first three and the last four; a two-character input comes
            // back unchanged and null stays null.
            Assert.Equal("138****1234", PhoneNumberConvertUtil.PhoneDesensitization("13800001234"));
            Assert.Equal("12", PhoneNumberConvertUtil.PhoneDesensitization("12"));
            Assert.Null(PhoneNumberConvertUtil.PhoneDesensitization(null));
        }

        [Fact]
        public void IniSettingsParseAsTheirTypeOrFallBackToTheDefault()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rules.ini");
            // The file's section and key differ in case from the lookups, and ServerType holds
            // text, so that int read falls back to its default of 2.
            File.WriteAllText(path, "[Window]\r\nfullscreen = 0\r\nServerType = http\r\n");
            Assert.Equal(0, IniConfiguration.ReadSectionConfig(path, "FullScreen", "window", 1));
            Assert.Equal(2, IniConfiguration.ReadSectionConfig(path, "ServerType", "window", 2));
            Assert.Equal(7, IniConfiguration.ReadSectionConfig(path, "Missing", "window", 7));
        }

        [Fact]
        public void AStoppedWorkerDropsLaterTasksWithoutThrowing()
        {
            var ran = new ManualResetEventSlim();
            var worker = new BackgroundConcurrencyWorker(1, true, "test", true);
            worker.EnqueueTask(ran.Set);
            Assert.True(ran.Wait(5000));
            // After Stop, a newly enqueued task neither runs within 300 ms nor throws.
            worker.Stop();
            ran.Reset();
            worker.EnqueueTask(ran.Set);
            Assert.False(ran.Wait(300));
        }

        [Fact]
        public void EnumsParseByNameIgnoringCaseOrFallBack()
        {
            // Names match ignoring case; a string that is not an enum name, and null, both give
            // the fallback.
            Assert.Equal(EWeightUnit.Gram, EnumsHelper.ObjectToEnum("gram", EWeightUnit.Kilogram));
            Assert.Equal(EWeightUnit.Kilogram, EnumsHelper.ObjectToEnum("千克", EWeightUnit.Kilogram));
            Assert.Equal(EWeightUnit.Kilogram, EnumsHelper.ObjectToEnum<EWeightUnit>(null, EWeightUnit.Kilogram));
        }
    }
}
