/*
 * Wraps one Alibaba Cloud ECD SDK client kept in a static field. CreateClient must run first:
 * until it has, every other method returns "client is null". Each method builds a request model
 * from its arguments, calls the matching client method and returns the response serialized as
 * JSON. On failure it returns text built from the exception message and stack trace, so callers
 * get a string in every case. DoAction reaches any client method by name, building its arguments
 * by reflection from a JSON map of type names to property values.
 */
using AlibabaCloud.SDK.Ecd20200930.Models;
using AlibabaCloud.TeaUtil;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace NetDll
{
    public class AliSdkManager
    {
        /// <summary>
        /// Shared by all methods and replaced by each CreateClient call.
        /// </summary>
        static AlibabaCloud.SDK.Ecd20200930.Client client = null;
        public static void CreateClient(string ak,string sk,string endPoint="ecd.cn-hangzhou.aliyuncs.com") {
            client = new AlibabaCloud.SDK.Ecd20200930.Client(new AlibabaCloud.OpenApiClient.Models.Config
            {
                AccessKeyId = ak,
                AccessKeySecret = sk,
                // 您访问的云电脑服务区域Endpoint，例如ecd.cn-hangzhou/ecd.ap-southeast-1，这里仅作为示例，请您根据实际情况填写。
                Endpoint = endPoint,
            }) ;
        }
        /// <summary>
        /// Optional filters stay unset when null or empty. pageSize is sent only when it differs
        /// from 20, and pageNum only when above 1. So a call with pageSize 20 and pageNum 1 sends
        /// neither field.
        /// </summary>
        public static string DescribePeripheralDrivers(string OwnerType, string brand = null, string deviceType = null , string filter = null ,int pageSize = 20 ,int pageNum = 1)
        {
            if (client == null) {
                return "client is null";
            }
            DescribePeripheralDriversRequest request = new DescribePeripheralDriversRequest();
            request.OwnerType = OwnerType;
            if (!string.IsNullOrEmpty(brand)) {
                request.Brand = brand;
            }
            if (!string.IsNullOrEmpty(deviceType)) {
                request.DeviceType = deviceType;
            }
            if (!string.IsNullOrEmpty(filter)) {
                request.Filter = filter;
            }
            if (pageSize != 20) {
                request.PageSize = pageSize;
            }
            if (pageNum > 1) {
                request.PageNumber = pageNum;
            }
            try
            {
                var response = client.DescribePeripheralDrivers(request);
                return JsonConvert.SerializeObject(response);
            }
            catch (Tea.TeaException error)
            {  
                // SDK errors are returned as message plus stack trace instead of being rethrown.
                return error.Message + error.StackTrace;
            }
            catch (System.Exception _error)
            {  
                // Any other exception is wrapped into a TeaException whose "message" entry holds
                // the original message and trace, and that message is returned.
                var error = new Tea.TeaException(new Dictionary<string, object>
                {
                    { "message", _error.Message + _error.StackTrace }
                });
                return error.Message;
            }
        }
        //0、获取上传文件配置==>1、上传driver==>>2、创建外设配置
        public static string GetPeripheralOssUploadConfig(string brand, string driverName, string fileName)
        {
            if (client == null)
            {
                return "client is null";
            }
            GetPeripheralOssUploadConfigRequest request = new GetPeripheralOssUploadConfigRequest();
            // All three arguments are required and are checked after the client check. The first
            // empty one is named in the returned text.
            if (string.IsNullOrEmpty(brand))
            {
                return "brand is null";
            }
            if (string.IsNullOrEmpty(driverName))
            {
                return "driverName is null";
            }
            if (string.IsNullOrEmpty(fileName))
            {
                return "fileName is null";
            }
            request.Brand = brand;
            request.DriverName = driverName;
            request.FileName = fileName;
            try
            {
                var response = client.GetPeripheralOssUploadConfig(request);
                return JsonConvert.SerializeObject(response);
            }
            catch (Tea.TeaException error)
            {
                return error.Message + error.StackTrace;
            }
            catch (System.Exception _error)
            {
                var error = new Tea.TeaException(new Dictionary<string, object>
                {
                    { "message", _error.Message + _error.StackTrace }
                });
                return error.Message;
            }
        }
        //0、获取上传文件配置==>1、上传driver==>>2、创建外设配置
        public static string UploadPeripheralDriver( string brand, string deviceType, string driverName, string fileName)
        {
            if (client == null)
            {
                return "client is null";
            }
            // Empty arguments are not rejected here. Their fields simply stay unset on the
            // request.
            UploadPeripheralDriverRequest request = new UploadPeripheralDriverRequest();

            if (!string.IsNullOrEmpty(brand))
            {
                request.Brand = brand;
            }
            if (!string.IsNullOrEmpty(deviceType))
            {
                request.DeviceType = deviceType;
            }
            if (!string.IsNullOrEmpty(driverName))
            {
                request.DriverName = driverName;
            }
            if (!string.IsNullOrEmpty(fileName))
            {
                request.FileName = fileName;
            }
            try
            {
                var response = client.UploadPeripheralDriver(request);
                return JsonConvert.SerializeObject(response);
            }
            catch (Tea.TeaException error)
            {
                return error.Message + error.StackTrace;
            }
            catch (System.Exception _error)
            {
                var error = new Tea.TeaException(new Dictionary<string, object>
                {
                    { "message", _error.Message + _error.StackTrace }
                });
                return error.Message;
            }
        }
        public static string DoAction(string action,string param)
        {
            if (client == null)
            {
                return "client is null";
            }
            try
            {
                // Arguments are added in the order of the JSON keys, so that order must match the
                // target method's parameter order.
                var paramList = new List<object>();
                //反射执行client
                Type clientType = typeof(AlibabaCloud.SDK.Ecd20200930.Client);
                Console.WriteLine(clientType);
                // Expects shape {"Full.Type.Name":{"Property":value}}. Each outer key becomes one
                // argument object, and its inner map sets that object's properties.
                var paramDic = JsonConvert.DeserializeObject <Dictionary<string, Dictionary<string,object>>>(param);
                Assembly asm = Assembly.LoadWithPartialName("AlibabaCloud.SDK.Ecd20200930");
                foreach (var typeName in paramDic.Keys)
                {
                    // A key containing the RuntimeOptions type name always yields a default
                    // RuntimeOptions, and any property values given for it are ignored.
                    if (typeName.Contains("AlibabaCloud.TeaUtil.Models.RuntimeOptions")) {
                        AlibabaCloud.TeaUtil.Models.RuntimeOptions runtimeOptions = new AlibabaCloud.TeaUtil.Models.RuntimeOptions();
                        paramList.Add(runtimeOptions);
                        continue;
                    }
                    Console.WriteLine(String.Format("{0}:{1}", typeName, paramDic[typeName]));
                    //反射拿到类型          
                    var asmType = asm.GetType(typeName, true);
                    Console.WriteLine(asmType);
                    //实例化对象
                    var model = Activator.CreateInstance(asmType);
                    foreach (var propertyName in paramDic[typeName].Keys)
                    {
                        var value=paramDic[typeName][propertyName];
                        Console.WriteLine(String.Format("{0}:{1}", propertyName, value));
                        var property = asmType.GetProperty(propertyName);
                        // Each value is converted through a JToken to the property's declared
                        // type, for example a JSON integer into a numeric property. A null value
                        // sets the property to null. An unknown property name leaves property
                        // null, and the resulting exception is caught below.
                        property.SetValue(model, value == null ? null : JToken.FromObject(value).ToObject(property.PropertyType));
                    }
                    paramList.Add(model);
                }
                // GetMethod looks up a public method by name and throws AmbiguousMatchException if
                // more than one matches. DoNotWrapExceptions lets a TeaException from the SDK
                // reach the first catch as itself rather than wrapped in
                // TargetInvocationException.
                var response = clientType.GetMethod(action).Invoke(client, BindingFlags.DoNotWrapExceptions, null, paramList.ToArray(), null);
                return JsonConvert.SerializeObject(response);
            }
            catch (Tea.TeaException error)
            {
                // The SDK's own errors come back as message plus stack trace, as in the other
                // methods.
                return error.Message + error.StackTrace;
            }
            catch (System.Exception _error)
            {
                // Reflection failures, bad JSON and argument mismatches all end here as plain
                // message text.
                var error = new Tea.TeaException(new Dictionary<string, object>
                {
                    { "message", _error.Message + _error.StackTrace }
                });
                return error.Message;
               
            }
          
        }

    }
}
