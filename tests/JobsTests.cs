/*
 * Runs the Android project under xUnit on the stubbed platform, with the version server from
 * stubs/DravatroApi running as a separate process. The Server fixture starts once for the class.
 * xUnit builds a new JobsTests for each test, so its constructor points the app at that server and
 * clears the static dialog, notification and registration lists before every test. Each test then
 * starts the app through Host and checks those lists or a renderer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Android.App;
using Android.Net;
using Android.Views;
using Firebase.Iid;
using TorreRio.Droid;
using TorreRio.Services;
using TorreRio.Utility;
using WindowsAzure.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

/// <summary>
/// The DravatroApi replacement on a free loopback port, answering versionCode 6.
/// </summary>
public sealed class Server : IDisposable
{
    readonly Process process;
    public readonly string Address;

    public Server()
    {
        // Port 0 makes the system pick a free port, which is read and then released so the server
        // can take it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        process = Process.Start("dotnet", $"run --no-build --project {AppContext.BaseDirectory}../../../../stubs/DravatroApi -- --urls {Address} --AndroidVersion 6 --Logging:LogLevel:Default=Warning");
        // Polls every 200 ms, up to 100 times, until a request finishes without a network error.
        // Any HTTP status, even 404, counts as ready, and after the last try the constructor goes
        // on without failing.
        for (int i = 0; i < 100 && !new HttpClient().GetAsync(Address).ContinueWith(t => t.IsCompletedSuccessfully).Result; i++)
            Thread.Sleep(200);
    }

    public void Dispose() => process.Kill(true);
}

/// <summary>
/// The app's jobs, started the way the host starts them.
/// </summary>
public class JobsTests : IClassFixture<Server>
{
    readonly Server server;

    public JobsTests(Server server)
    {
        this.server = server;
        Environment.SetEnvironmentVariable("DRAVATRO_API_URL", server.Address + "/DravatroApi");
        ConnectivityManager.IsOnline = true;
        AlertDialog.Shown.Clear();
        NotificationManager.Posted.Clear();
        NotificationHub.Registrations.Clear();
    }

    /// <summary>
    /// Online, the server answers 6 and the app shows a non-cancelable update dialog. Offline, it
    /// shows a cancelable dialog asking for internet. In both cases OK must finish the activity.
    /// </summary>
    [Theory]
    [InlineData(true, "Alert,We have a new version.Please Update", false)]
    [InlineData(false, "Alert,You need active internet to use this app.", true)]
    public void LaunchShowsDialogWhoseOkClosesApp(bool online, string title, bool cancelable)
    {
        ConnectivityManager.IsOnline = online;
        var activity = Host.Launch();
        var dialog = AlertDialog.Shown.Single();
        Assert.Equal((title, cancelable), (dialog.Title, dialog.Cancelable));
        Assert.IsType<TorreRio.App>(activity.LoadedApplication);
        dialog.PositiveButtonHandler(dialog, EventArgs.Empty);
        Assert.True(activity.IsFinishing);
    }

    /// <summary>
    /// One URL is a path the server does not map, and the other is a loopback port where nothing is
    /// expected to listen. Both requests fail, and launch must still load the app with no dialog.
    /// </summary>
    [Theory]
    [InlineData("{0}/Missing")]
    [InlineData("http://127.0.0.1:1")]
    public void LaunchAfterFailedRequestShowsNoDialog(string url)
    {
        Environment.SetEnvironmentVariable("DRAVATRO_API_URL", string.Format(url, server.Address));
        Assert.IsType<TorreRio.App>(Host.Launch().LoadedApplication);
        Assert.Empty(AlertDialog.Shown);
    }

    /// <summary>
    /// The cases expect the first '|' part of the body as the text and a third part as a picture
    /// URL: the server's ratna.png gives 4x3, and gone.png gives no picture. Without a body, the
    /// data message is the text, and with neither, nothing is posted.
    /// </summary>
    [Theory]
    [InlineData("Sale today|x|{0}/ratna.png", null, "Sale today", "4x3")]
    [InlineData("Two|parts", null, "Two", null)]
    [InlineData("Gone|x|{0}/gone.png", null, "Gone", null)]
    [InlineData(null, "Only data", "Only data", null)]
    [InlineData(null, null, null, null)]
    public void PushPostsNotification(string body, string data, string text, string picture)
    {
        var values = new Dictionary<string, string>();
        if (data != null)
            values["message"] = data;
        Host.Push(values, body == null ? null : string.Format(body, server.Address));
        NotificationManager.Posted.TryGetValue(0, out var posted);
        Assert.Equal(text == null ? null : "Rudraskha-Ratna", posted?.Title);
        Assert.Equal(text, posted?.Text);
        Assert.Equal(picture, posted?.Picture == null ? null : posted.Picture.Width + "x" + posted.Picture.Height);
    }

    [Fact]
    public void TokenRefreshAndSharedCodeRegisterTokenWithHub()
    {
        // The service registers the token once, with no tags. Launching then registers the
        // dependency service, whose call registers the token again and returns it, which makes two
        // registrations.
        Host.Service<FirebaseInstanceIdService>("com.google.firebase.INSTANCE_ID_EVENT").OnTokenRefresh();
        var registration = NotificationHub.Registrations.Single();
        Assert.Equal(("DravatroRatnaHub", FirebaseInstanceId.Instance.Token), (registration.Hub, registration.Token));
        Assert.Empty(registration.Tags);
        Host.Launch();
        Assert.Equal(FirebaseInstanceId.Instance.Token, DependencyService.Get<IDependencyInterface>().OnTokenRefresh());
        Assert.Equal(2, NotificationHub.Registrations.Count);
    }

    [Fact]
    public void SharedCodeClosesApp()
    {
        var activity = Host.Launch();
        DependencyService.Get<ICloseApplication>().closeApplication();
        Assert.True(activity.IsFinishing);
    }

    [Theory]
    [InlineData(typeof(BorderlessEntry), typeof(BorderlessEntryRenderer))]
    [InlineData(typeof(BorderlessEditor), typeof(BorderlessEditorRenderer))]
    public void BorderlessElementsRenderWithoutBorder(Type elementType, Type rendererType)
    {
        // The stub renderer's control starts with a background, margins of 8 and padding of 12 and
        // 16. The checks below pass only if the borderless renderer clears all of them.
        var renderer = (EntryRenderer)Platform.CreateRendererWithContext((VisualElement)Activator.CreateInstance(elementType), Host.Launch());
        var control = renderer.Control;
        var margins = (ViewGroup.MarginLayoutParams)control.LayoutParameters;
        Assert.IsType(rendererType, renderer);
        Assert.Null(control.Background);
        Assert.Equal(new int[4], margins.Margins);
        Assert.Equal(new int[4], control.Padding);
        Assert.Equal(new int[4], renderer.Padding);
    }
}
