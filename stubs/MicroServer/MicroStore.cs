// Stands in for the app author's "Micro" web service (which cannot be had here).
using System;
using System.Collections.Concurrent;
using System.IO;
using Microsoft.AspNetCore.Http;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

internal sealed class MicroStore
{
    // Constants.DelayTime in the app: hours a device waits between merges.
    private const int DelayHours = 4;

    private readonly string folder = Directory.CreateTempSubdirectory("MicroServer-").FullName;
    private readonly ConcurrentDictionary<string, string> uploads = new ConcurrentDictionary<string, string>();
    private readonly ConcurrentDictionary<string, DateTime> lastUsed = new ConcurrentDictionary<string, DateTime>();
    private readonly ConcurrentDictionary<string, string[]> purchases = new ConcurrentDictionary<string, string[]>();

    public string AddUpload(byte[] bytes)
    {
        string id = Guid.NewGuid().ToString("N");
        string path = Path.Combine(folder, id);
        File.WriteAllBytes(path, bytes);
        uploads[id] = path;
        return id;
    }

    public IResult Merge(string[] ids)
    {
        string fileName;
        if (ids.Length == 0)
        {
            return Results.BadRequest("no files");
        }
        using (PdfDocument merged = new PdfDocument())
        {
            foreach (string id in ids)
            {
                if (!uploads.TryGetValue(id, out string path))
                {
                    return Results.NotFound("unknown file " + id);
                }
                try
                {
                    using (FileStream stream = File.OpenRead(path))
                    using (PdfDocument input = PdfReader.Open(stream, PdfDocumentOpenMode.Import))
                    {
                        foreach (PdfPage page in input.Pages)
                        {
                            merged.AddPage(page);
                        }
                    }
                }
                catch (Exception e)
                {
                    return Results.BadRequest("not a PDF: " + id + ": " + e.Message);
                }
            }
            fileName = "merged-" + Guid.NewGuid().ToString("N") + ".pdf";
            merged.Save(Path.Combine(folder, fileName));
        }
        return Results.Json(fileName);
    }

    public string FindFile(string fileName)
    {
        string name = Path.GetFileName(fileName ?? "");
        if (name.Length == 0)
        {
            return null;
        }
        string path = Path.Combine(folder, name);
        return File.Exists(path) ? path : null;
    }

    public DateTime MarkLastUsed(string key)
    {
        DateTime now = DateTime.UtcNow;
        lastUsed[key] = now;
        return now;
    }

    public DateTime? GetLastUsed(string key)
    {
        return lastUsed.TryGetValue(key, out DateTime last) ? last : null;
    }

    public int MinutesToWait(string key)
    {
        if (!lastUsed.TryGetValue(key, out DateTime last))
        {
            return 0;
        }
        TimeSpan remaining = last.AddHours(DelayHours) - DateTime.UtcNow;
        return remaining > TimeSpan.Zero ? (int)Math.Floor(remaining.TotalMinutes) : 0;
    }

    public string AddPurchase(string platform, string deviceId, string model, string version,
        string appName, string appVersion, string item, string status)
    {
        string id = Guid.NewGuid().ToString("N");
        purchases[id] = new[] { platform, deviceId, model, version, appName, appVersion, item, status };
        Console.WriteLine($"micro: purchase {id} recorded: item {item}, status {status}, app {appName} {appVersion}");
        return id;
    }

    public void Delete()
    {
        try
        {
            Directory.Delete(folder, true);
        }
        catch (IOException)
        {
        }
    }
}
