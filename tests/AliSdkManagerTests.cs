/*
 * Drives AliSdkManager through its static methods and parses the JSON strings it returns with
 * Newtonsoft. xUnit runs the constructor again for every test, and the counts asserted after
 * UploadThree rely on each test starting from an empty catalogue. Failures are checked as returned
 * text, not thrown exceptions.
 */
using Newtonsoft.Json.Linq;
using System.Reflection;
using Xunit;
namespace NetDll.Tests
{
    // AliSdkManager keeps one static client, so every test stays in this class and runs in turn.
    public class AliSdkManagerTests
    {
        public AliSdkManagerTests()
        {
            AliSdkManager.CreateClient("test-ak", "test-sk");
        }

        private static void UploadThree()
        {
            AliSdkManager.UploadPeripheralDriver("epson", "printer", "epson-l3150", "l3150.exe");
            AliSdkManager.UploadPeripheralDriver("epson", "scanner", "epson-ds530", "ds530.exe");
            AliSdkManager.UploadPeripheralDriver("hp", "printer", "hp-m404", "m404.exe");
        }

        [Fact]
        public void UploadedDriversAreListedByBrandFilterAndPage()
        {
            UploadThree();
            // Epson matches epson-l3150 and epson-ds530 in upload order, so Count is 2; page 2 of
            // size 1 skips (2 - 1) * 1 = 1 entry and keeps epson-ds530.
            var page = JObject.Parse(AliSdkManager.DescribePeripheralDrivers("CUSTOMER", "epson", pageSize: 1, pageNum: 2));
            Assert.Equal(2, (int)page["Body"]["Count"]);
            Assert.Equal("epson-ds530", (string)Assert.Single(page["Body"]["DriverInfos"])["Name"]);
            // No brand is given, so every brand is searched; the filter matches hp-m404 ignoring
            // case, and no lowercase-hex Guid id can contain an m.
            var found = JObject.Parse(AliSdkManager.DescribePeripheralDrivers("CUSTOMER", filter: "M404"));
            Assert.Equal("hp", (string)Assert.Single(found["Body"]["DriverInfos"])["Brand"]);
        }

        [Fact]
        public void UploadConfigObjectKeyHoldsTheInputs()
        {
            var config = JObject.Parse(AliSdkManager.GetPeripheralOssUploadConfig("epson", "epson-l3150", "l3150.exe"));
            Assert.Equal("peripheral-drivers/epson/epson-l3150/l3150.exe", (string)config["Body"]["ObjectKey"]);
        }

        [Fact]
        public void UploadConfigNamesTheMissingArgument()
        {
            // Empty and null both count as missing, and each call leaves exactly one argument
            // unset so the named one is unambiguous.
            Assert.Equal("brand is null", AliSdkManager.GetPeripheralOssUploadConfig("", "d", "f"));
            Assert.Equal("driverName is null", AliSdkManager.GetPeripheralOssUploadConfig("b", null, "f"));
            Assert.Equal("fileName is null", AliSdkManager.GetPeripheralOssUploadConfig("b", "d", ""));
        }

        [Fact]
        public void UploadWithEmptyDeviceTypeReturnsTheServiceError()
        {
            // The client's MissingParameter text for the empty DeviceType comes back as the return
            // value rather than as a thrown exception.
            Assert.StartsWith("MissingParameter: DeviceType", AliSdkManager.UploadPeripheralDriver("epson", "", "d", "f"));
        }

        [Fact]
        public void CallsBeforeCreateClientAnswerClientIsNull()
        {
            // Clears the private static field named client by reflection, so renaming that field
            // breaks this test; the next test's constructor sets it again.
            typeof(AliSdkManager).GetField("client", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Assert.Equal("client is null", AliSdkManager.DescribePeripheralDrivers("CUSTOMER"));
            Assert.Equal("client is null", AliSdkManager.GetPeripheralOssUploadConfig("b", "d", "f"));
            Assert.Equal("client is null", AliSdkManager.UploadPeripheralDriver("b", "t", "d", "f"));
            Assert.Equal("client is null", AliSdkManager.DoAction("DescribePeripheralDrivers", "{}"));
        }

        [Fact]
        public void EmptyKeysReturnTheErrorText()
        {
            // Empty keys are accepted here; the error appears only at the first call, from the
            // client's key check.
            AliSdkManager.CreateClient("", "");
            Assert.StartsWith("InvalidAccessKeyId.NotFound", AliSdkManager.DescribePeripheralDrivers("CUSTOMER"));
        }

        [Fact]
        public void DoActionBuildsRequestModelsFromJson()
        {
            UploadThree();
            // Each JSON key is the full name of a parameter type and its value fills that type's
            // properties; the null Filter and the paging give the same page as the first test.
            var result = JObject.Parse(AliSdkManager.DoAction("DescribePeripheralDriversWithOptions",
                "{\"AlibabaCloud.SDK.Ecd20200930.Models.DescribePeripheralDriversRequest\":{\"Brand\":\"epson\",\"Filter\":null,\"PageSize\":1,\"PageNumber\":2},\"AlibabaCloud.TeaUtil.Models.RuntimeOptions\":{}}"));
            Assert.Equal(2, (int)result["Body"]["Count"]);
            Assert.Equal("epson-ds530", (string)Assert.Single(result["Body"]["DriverInfos"])["Name"]);
        }

        [Fact]
        public void DoActionErrorsReturnTheirMessage()
        {
            Assert.Contains("AliSdkManager.DoAction", AliSdkManager.DoAction("NoSuchAction", "{}"));
            Assert.Contains("NoSuch.Model", AliSdkManager.DoAction("NoSuchAction", "{\"NoSuch.Model\":{}}"));
            // Brand is set and DeviceType is not, so the client's checks stop at DeviceType and
            // its message is returned.
            Assert.StartsWith("MissingParameter: DeviceType", AliSdkManager.DoAction("UploadPeripheralDriverWithOptions",
                "{\"AlibabaCloud.SDK.Ecd20200930.Models.UploadPeripheralDriverRequest\":{\"Brand\":\"epson\"},\"AlibabaCloud.TeaUtil.Models.RuntimeOptions\":{}}"));
        }
    }
}
