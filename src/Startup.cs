/*
 * Registers the controllers, API versioning and the identity helper and services in the dependency
 * container, then builds a pipeline in which routing picks an endpoint and either a fixed
 * plain-text root handler or the attribute-routed controllers answer it. Each service here is a
 * singleton, so one instance serves all requests.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.Identity.Business;

namespace GALREVAN.UserMng.Navigation.Apis
{
    public class Startup
    {
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddControllers();
            services.AddApiVersioning();
            services.AddSingleton<IHttpRequestHelper, HttpRequestHelper>();
            // IdentityData is bound from the root configuration through the factory when it is
            // first resolved, and that single bound instance is then reused.
            services.AddSingleton(sp => sp.GetRequiredService<IConfiguration>().Get<IdentityData>());
            services.AddSingleton<INavigationService, NavigationService>();
            services.AddSingleton<IRightService, RightService>();
            services.AddSingleton<IRoleService, RoleService>();
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }

            // Routing has to run before UseEndpoints so that endpoint matching happens before an
            // endpoint is executed.
            app.UseRouting();

            app.UseEndpoints(endpoints =>
            {
                // A GET on "/" answers with fixed text and involves no controller.
                endpoints.MapGet("/", async context =>
                {
                    await context.Response.WriteAsync("Hello World!");
                });
                endpoints.MapControllers();
            });
        }
    }
}
