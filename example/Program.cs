/*
 * Registers a client with sample keys, uploads two drivers, then prints the customer-owned driver
 * list and an upload configuration for the first driver, each returned by AliSdkManager as a
 * string.
 */
using NetDll;
using System;
namespace Example
{
    public class Program
    {
        public static void Main()
        {
            // Made-up keys: the stand-in in stubs/ only checks that they are not empty.
            AliSdkManager.CreateClient("demo-access-key-id", "demo-access-key-secret");
            Console.WriteLine(AliSdkManager.UploadPeripheralDriver("epson", "printer", "epson-l3150", "l3150.exe"));
            Console.WriteLine(AliSdkManager.UploadPeripheralDriver("hp", "scanner", "hp-scanjet", "scanjet.exe"));
            Console.WriteLine(AliSdkManager.DescribePeripheralDrivers("CUSTOMER"));
            Console.WriteLine(AliSdkManager.GetPeripheralOssUploadConfig("epson", "epson-l3150", "l3150.exe"));
        }
    }
}
