// Stands in for the DravatroApi web server: answers the newest Android versionCode, given with
// --AndroidVersion, and serves the files of wwwroot.
var app = WebApplication.Create(args);
app.UseStaticFiles();
app.MapGet("/DravatroApi/Dravatro_Masters/GetAndroidVersion", () => app.Configuration.GetValue<long>("AndroidVersion"));
app.Run();
