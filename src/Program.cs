/*
 * Starts the web host with the default configuration sources plus identity.json, which AddJsonFile
 * treats as required, so startup fails when the file is missing.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace GALREVAN.UserMng.Navigation.Apis
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Host.CreateDefaultBuilder(args)
                .ConfigureAppConfiguration(config => config.AddJsonFile("identity.json"))
                .ConfigureWebHostDefaults(b => b.UseStartup<Startup>())
                .Build()
                .Run();
        }
    }
}
