// In-memory stand-in for the Alibaba Cloud ECD SDK (Tea, TeaUtil, OpenApiClient, Ecd20200930) and
// for the ECD service behind it: only the members NetDll calls. Nothing is sent over the network;
// each Client keeps its own driver catalogue.
using AlibabaCloud.OpenApiClient.Models;
using AlibabaCloud.SDK.Ecd20200930.Models;
using AlibabaCloud.TeaUtil.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
namespace Tea
{
    public class TeaException : Exception
    {
        /// <summary>
        /// Only the message entry is read here, while the Tea library's TeaException also keeps the
        /// code and data entries of the dictionary.
        /// </summary>
        public TeaException(Dictionary<string, object> dict) : base(dict["message"] as string)
        {
        }
    }
}
namespace AlibabaCloud.TeaUtil.Models
{
    /// <summary>
    /// Empty here, whereas the TeaUtil RuntimeOptions carries retry and timeout settings.
    /// </summary>
    public class RuntimeOptions
    {
    }
}
namespace AlibabaCloud.OpenApiClient.Models
{
    /// <summary>
    /// Only three settings here, while the OpenApiClient Config has many more, such as region and
    /// protocol; Endpoint is never read by this Client, unlike the SDK client.
    /// </summary>
    public class Config
    {
        public string AccessKeyId { get; set; }
        public string AccessKeySecret { get; set; }
        public string Endpoint { get; set; }
    }
}
namespace AlibabaCloud.SDK.Ecd20200930.Models
{
    public class DescribePeripheralDriversRequest
    {
        public string OwnerType { get; set; }
        public string Brand { get; set; }
        public string DeviceType { get; set; }
        public string Filter { get; set; }
        public int? PageSize { get; set; }
        public int? PageNumber { get; set; }
    }
    public class GetPeripheralOssUploadConfigRequest
    {
        public string Brand { get; set; }
        public string DriverName { get; set; }
        public string FileName { get; set; }
    }
    public class UploadPeripheralDriverRequest
    {
        public string Brand { get; set; }
        public string DeviceType { get; set; }
        public string DriverName { get; set; }
        public string FileName { get; set; }
    }
    public class PeripheralDriver
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Brand { get; set; }
        public string DeviceType { get; set; }
        public string FileName { get; set; }
        public string OwnerType { get; set; }
        public string CreateTime { get; set; }
    }
    public class DescribePeripheralDriversResponseBody
    {
        public string RequestId { get; set; }
        public int? Count { get; set; }
        public List<PeripheralDriver> DriverInfos { get; set; }
    }
    public class DescribePeripheralDriversResponse
    {
        public int? StatusCode { get; set; }
        public DescribePeripheralDriversResponseBody Body { get; set; }
    }
    public class GetPeripheralOssUploadConfigResponseBody
    {
        public string RequestId { get; set; }
        public string AccessKeyId { get; set; }
        public string ObjectKey { get; set; }
        public string Policy { get; set; }
        public string Signature { get; set; }
    }
    public class GetPeripheralOssUploadConfigResponse
    {
        public int? StatusCode { get; set; }
        public GetPeripheralOssUploadConfigResponseBody Body { get; set; }
    }
    public class UploadPeripheralDriverResponseBody
    {
        public string RequestId { get; set; }
        public string DriverId { get; set; }
    }
    public class UploadPeripheralDriverResponse
    {
        public int? StatusCode { get; set; }
        public UploadPeripheralDriverResponseBody Body { get; set; }
    }
}
namespace AlibabaCloud.SDK.Ecd20200930
{
    public class Client
    {
        private readonly Config _config;
        private readonly List<PeripheralDriver> _drivers = new List<PeripheralDriver>();

        public Client(Config config)
        {
            _config = config;
        }

        public DescribePeripheralDriversResponse DescribePeripheralDrivers(DescribePeripheralDriversRequest request)
        {
            return DescribePeripheralDriversWithOptions(request, new RuntimeOptions());
        }

        /// <summary>
        /// The runtime argument is never read here, where the SDK client applies its retry and
        /// timeout settings from it; the same holds for every WithOptions method below.
        /// </summary>
        public DescribePeripheralDriversResponse DescribePeripheralDriversWithOptions(DescribePeripheralDriversRequest request, RuntimeOptions runtime)
        {
            CheckKeys();
            var matches = _drivers.Where(d => Equal(request.OwnerType, d.OwnerType) && Equal(request.Brand, d.Brand) && Equal(request.DeviceType, d.DeviceType)
                && (string.IsNullOrEmpty(request.Filter) || new[] { d.Id, d.Name, d.Brand, d.DeviceType }.Any(v => v.Contains(request.Filter, StringComparison.OrdinalIgnoreCase)))).ToList();
            var pageSize = request.PageSize ?? 20;
            var page = matches.Skip(((request.PageNumber ?? 1) - 1) * pageSize).Take(pageSize).ToList();
            return new DescribePeripheralDriversResponse
            {
                StatusCode = 200,
                Body = new DescribePeripheralDriversResponseBody { RequestId = NewRequestId(), Count = matches.Count, DriverInfos = page },
            };
        }

        public GetPeripheralOssUploadConfigResponse GetPeripheralOssUploadConfig(GetPeripheralOssUploadConfigRequest request)
        {
            return GetPeripheralOssUploadConfigWithOptions(request, new RuntimeOptions());
        }

        public GetPeripheralOssUploadConfigResponse GetPeripheralOssUploadConfigWithOptions(GetPeripheralOssUploadConfigRequest request, RuntimeOptions runtime)
        {
            CheckKeys();
            var objectKey = $"peripheral-drivers/{request.Brand}/{request.DriverName}/{request.FileName}";
            var policyJson = JsonSerializer.Serialize(new
            {
                expiration = DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-ddTHH:mm:ssZ"),
                conditions = new[] { new[] { "eq", "$key", objectKey } },
            });
            var policy = Convert.ToBase64String(Encoding.UTF8.GetBytes(policyJson));
            // The signature is computed locally from the configured secret, while the SDK client
            // gets policy and signature back from the service.
            var signature = HMACSHA1.HashData(Encoding.UTF8.GetBytes(_config.AccessKeySecret), Encoding.UTF8.GetBytes(policy));
            return new GetPeripheralOssUploadConfigResponse
            {
                StatusCode = 200,
                Body = new GetPeripheralOssUploadConfigResponseBody
                {
                    RequestId = NewRequestId(),
                    AccessKeyId = _config.AccessKeyId,
                    ObjectKey = objectKey,
                    Policy = policy,
                    Signature = Convert.ToBase64String(signature),
                },
            };
        }

        public UploadPeripheralDriverResponse UploadPeripheralDriver(UploadPeripheralDriverRequest request)
        {
            return UploadPeripheralDriverWithOptions(request, new RuntimeOptions());
        }

        public UploadPeripheralDriverResponse UploadPeripheralDriverWithOptions(UploadPeripheralDriverRequest request, RuntimeOptions runtime)
        {
            CheckKeys();
            Require("Brand", request.Brand);
            Require("DeviceType", request.DeviceType);
            Require("DriverName", request.DriverName);
            Require("FileName", request.FileName);
            var driver = new PeripheralDriver
            {
                Id = Guid.NewGuid().ToString(),
                Name = request.DriverName,
                Brand = request.Brand,
                DeviceType = request.DeviceType,
                FileName = request.FileName,
                OwnerType = "CUSTOMER",
                CreateTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),
            };
            _drivers.Add(driver);
            return new UploadPeripheralDriverResponse
            {
                StatusCode = 200,
                Body = new UploadPeripheralDriverResponseBody { RequestId = NewRequestId(), DriverId = driver.Id },
            };
        }

        private void CheckKeys()
        {
            if (string.IsNullOrEmpty(_config.AccessKeyId) || string.IsNullOrEmpty(_config.AccessKeySecret))
            {
                throw Error("InvalidAccessKeyId.NotFound: Specified access key is not found.");
            }
        }

        private static void Require(string name, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw Error($"MissingParameter: {name} is mandatory for this action.");
            }
        }

        // A filter field that the request leaves unset matches every driver.
        private static bool Equal(string wanted, string actual)
        {
            return string.IsNullOrEmpty(wanted) || wanted == actual;
        }

        private static Tea.TeaException Error(string message)
        {
            return new Tea.TeaException(new Dictionary<string, object> { { "message", message } });
        }

        private static string NewRequestId()
        {
            return Guid.NewGuid().ToString().ToUpperInvariant();
        }
    }
}
