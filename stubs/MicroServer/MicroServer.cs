// Stands in for the app author's "Micro" web service (which cannot be had here).
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class MicroServer
{
    public static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        WebApplication app = Build(port);
        app.Start();
        Console.WriteLine("MicroServer listening on 127.0.0.1:" + port);
        app.WaitForShutdown();
    }

    public static WebApplication Build(int port)
    {
        WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions
        {
            ContentRootPath = AppContext.BaseDirectory
        });
        builder.Configuration["AllowedHosts"] = "*";
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.WebHost.UseUrls("http://127.0.0.1:" + port);
        builder.WebHost.ConfigureKestrel(options => options.Limits.MaxRequestBodySize = null);

        WebApplication app = builder.Build();
        MicroStore store = new MicroStore();
        app.Lifetime.ApplicationStopped.Register(store.Delete);

        app.MapPost("/Micro/UploadFile", async (HttpRequest request) =>
        {
            if (!request.HasFormContentType)
            {
                return Results.BadRequest();
            }
            IFormCollection form = await request.ReadFormAsync();
            IFormFile file = form.Files.GetFile("uplTheFile");
            if (file == null)
            {
                return Results.BadRequest();
            }
            using (MemoryStream memory = new MemoryStream())
            {
                await file.CopyToAsync(memory);
                return Results.Json(store.AddUpload(memory.ToArray()));
            }
        });

        app.MapGet("/Micro/MergePdf", (HttpRequest request) =>
        {
            string[] ids = Query(request, "files").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            return store.Merge(ids);
        });

        app.MapGet("/Micro/DownloadFile", (HttpRequest request) =>
        {
            string path = store.FindFile(Query(request, "fileName"));
            if (path == null)
            {
                return Results.NotFound();
            }
            string type = path.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? "application/pdf" : "application/octet-stream";
            return Results.Bytes(File.ReadAllBytes(path), type);
        });

        app.MapGet("/Micro/MarkLastUsed", (HttpRequest request) =>
        {
            DateTime now = store.MarkLastUsed(DeviceKey(request));
            return Results.Json(now.ToString("o"));
        });

        app.MapGet("/Micro/GetLastUsed", (HttpRequest request) =>
        {
            DateTime? last = store.GetLastUsed(DeviceKey(request));
            return Results.Json(last.HasValue ? last.Value.ToString("o") : "");
        });

        app.MapGet("/Micro/CanProcess", (HttpRequest request) =>
        {
            return Results.Json(store.MinutesToWait(DeviceKey(request)));
        });

        app.MapGet("/Micro/InsertPurchase", (HttpRequest request) =>
        {
            string id = store.AddPurchase(
                Query(request, "platform"), Query(request, "deviceId"), Query(request, "model"),
                Query(request, "version"), Query(request, "appName"), Query(request, "appVersion"),
                Query(request, "item"), Query(request, "status"));
            return Results.Json(id);
        });

        return app;
    }

    private static string Query(HttpRequest request, string name)
    {
        return request.Query[name].ToString();
    }

    private static string DeviceKey(HttpRequest request)
    {
        return Query(request, "deviceId") + "|" + Query(request, "appName");
    }
}
