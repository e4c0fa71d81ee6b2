/*
 * Checks Navigator against its public contract. It covers registration by path, GoToPage through a
 * transitor and into chosen host targets, and history steps. It also covers stepping in
 * registration order with the current-index rule, loading pages from an assembly, and removal,
 * cache clearing and disposal, plus the single navigator an application hands out. Most tests
 * build their navigator with Setup.Navigator and read the shown page with Setup.Shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using NavFx;
using Xunit;

namespace NavFx.Tests
{
    public class NavigatorTests
    {
        /// <summary>
        /// Relative name of the test assembly itself. Because it holds Home, About, Contact, Extra,
        /// Shell and CustomHost, it serves as a pages library.
        /// </summary>
        private const string Library = "NavFx.Tests.dll";

        [Fact]
        public void RegistersPagesByPathInRegistrationOrder()
        {
            Navigator navigator = new Navigator();
            Home home = new Home();
            navigator.RegisterPage(home);
            navigator.RegisterPage(new About());
            // A second page with an existing path is not added: PageCount stays 2, and every
            // lookup returns the first Home.
            navigator.RegisterPage(new Home());
            // Pinning after registration still shows in navigator.IsPinned, so the navigator reads
            // the flag from the page.
            home.IsPinned = true;

            Assert.Equal(2, navigator.PageCount);
            Assert.True(navigator.IsPageRegistered("Home"));
            Assert.False(navigator.IsPageRegistered("Contact"));
            Assert.Same(home, navigator.GetPage("Home"));
            Assert.Same(home, navigator.GetPage<Home>("Home"));
            // The integer indexer follows registration order: Home is at 0 and About at 1.
            Assert.Same(home, navigator[0]);
            Assert.Equal("About", navigator[1].Path);
            Assert.Same(home, navigator["Home"]);
            Assert.Equal(new[] { "Home", "About" }, navigator.Select(page => page.Path));
            Assert.True(navigator.IsPinned("Home"));
            Assert.False(navigator.IsPinned("About"));
        }

        [Fact]
        public void GoToPageHandsCurrentAndNextPageToTheTransitor()
        {
            RecordingTransitor transitor = new RecordingTransitor();
            Navigator navigator = new Navigator(transitor);
            Home home = new Home();
            About about = new About();
            navigator.RegisterPage(home);
            navigator.RegisterPage(about);

            // True makes CurrentIndex follow the page, here About at 1.
            navigator.GoToPage("About", true);
            navigator.GoToPage("Home");
            // Going to the page already shown gives no third move, and the index stays 1 even with
            // true.
            navigator.GoToPage("Home", true);

            Assert.Equal(2, transitor.Moves.Count);
            // The first move has no previous page, so Item1 is null.
            Assert.Null(transitor.Moves[0].Item1);
            Assert.Same(about, transitor.Moves[0].Item2);
            Assert.Same(about, transitor.Moves[1].Item1);
            Assert.Same(home, transitor.Moves[1].Item2);
            Assert.Equal("Home", navigator.CurrentPage);
            Assert.Equal(1, navigator.CurrentIndex);
        }

        [Fact]
        public void GoToPageRefusesMissingTransitorEmptyPathAndUnknownPage()
        {
            Navigator navigator = new Navigator();
            navigator.RegisterPage(new Home());
            // The page is registered, yet GoToPage throws because no transitor is set.
            Assert.Throws<TransitorNotSetException>(() => navigator.GoToPage("Home"));

            navigator.Transitor = new SimpleTransitor(new Grid());
            Assert.Throws<ArgumentException>(() => navigator.GoToPage(""));
            Assert.Throws<PageNotRegisteredException>(() => navigator.GoToPage("Contact"));
        }

        [Fact]
        public void GoToPageShowsThePageInTheChosenTarget()
        {
            TestApp app = new TestApp();
            Shell shell = (Shell)app.RootVisual;
            Shell other = new Shell();
            Navigator navigator = Setup.Navigator(new Grid());
            // Registering this second Shell under the path "Shell" makes it a target that can be
            // named by path.
            navigator.RegisterPage(other);

            navigator.GoToPage("About", "Shell", true);
            // Naming a target switches the transitor's Target to that host page.
            Assert.Same(other, navigator.Transitor.Target);
            Assert.Same(navigator["About"], other.Content);
            Assert.Equal(1, navigator.CurrentIndex);

            navigator.GoToPage("Home", shell, false);
            Assert.Same(navigator["Home"], shell.Content);

            // An application as target puts the page into its root Shell.
            navigator.GoToPage("Contact", app, false);
            Assert.Same(navigator["Contact"], shell.Content);

            Assert.Throws<PageNotRegisteredException>(() => navigator.GoToPage("Home", "Missing"));
            Assert.Throws<ArgumentException>(() => navigator.GoToPage("Home", ""));
            Assert.Throws<ArgumentException>(() => navigator.GoToPage("Home", (IHostPage)null, false));
            // A null target path is refused even with a library URI, and ParamName names it.
            Assert.Equal("targetPath", Assert.Throws<ArgumentException>(() => navigator.GoToPage("Home", (String)null, false, new Uri(Library, UriKind.Relative))).ParamName);
        }

        [Fact]
        public void GoBackAndGoForwardWalkTheHistory()
        {
            Grid grid = new Grid();
            Navigator navigator = Setup.Navigator(grid);
            navigator.GoToPage("Home");
            navigator.GoToPage("About");
            navigator.GoToPage("Contact");

            // GoBack returns true while earlier entries remain. Stepping from About to Home
            // returns false, and a further call stays on Home.
            Assert.True(navigator.GoBack());
            Assert.Equal("About", Setup.Shown(grid));
            Assert.False(navigator.GoBack());
            Assert.Equal("Home", Setup.Shown(grid));
            Assert.False(navigator.GoBack());
            Assert.Equal("Home", Setup.Shown(grid));
            Assert.Equal("Home", navigator.CurrentPage);

            // GoForward mirrors this: Home to About gives true, About to Contact gives false, and
            // then it stays on Contact.
            Assert.True(navigator.GoForward());
            Assert.Equal("About", Setup.Shown(grid));
            Assert.False(navigator.GoForward());
            Assert.Equal("Contact", Setup.Shown(grid));
            Assert.False(navigator.GoForward());
            Assert.Equal("Contact", navigator.CurrentPage);
        }

        [Fact]
        public void NextPageAndPreviousPageFollowRegistrationOrder()
        {
            Grid grid = new Grid();
            Navigator navigator = Setup.Navigator(grid);
            navigator.GoToPage("Home", true);

            // NextPage follows registration order. Home to About returns true, About to Contact
            // returns false, and then it stays at index 2.
            Assert.True(navigator.NextPage());
            Assert.Equal("About", Setup.Shown(grid));
            Assert.False(navigator.NextPage());
            Assert.False(navigator.NextPage());
            Assert.Equal("Contact", Setup.Shown(grid));
            Assert.Equal(2, navigator.CurrentIndex);

            // PreviousPage walks back the same way and ends at index 0 with the index still
            // consistent.
            Assert.True(navigator.PreviousPage());
            Assert.False(navigator.PreviousPage());
            Assert.False(navigator.PreviousPage());
            Assert.Equal("Home", Setup.Shown(grid));
            Assert.Equal(0, navigator.CurrentIndex);
            Assert.True(navigator.IsIndexConsistent);
        }

        [Fact]
        public void NextPageAndPreviousPageRefuseAnInconsistentIndex()
        {
            Navigator navigator = Setup.Navigator(new Grid());
            // Without true, the index does not follow the page, so stepping by order throws.
            navigator.GoToPage("About");
            Assert.False(navigator.IsIndexConsistent);
            Assert.Throws<InconsistentIndexException>(() => navigator.NextPage());
            Assert.Throws<InconsistentIndexException>(() => navigator.PreviousPage());

            navigator.GoToPage("Home", true);
            // A consistent index is lost again by the next GoToPage without true.
            navigator.GoToPage("Contact");
            Assert.Throws<InconsistentIndexException>(() => navigator.NextPage());

            Navigator empty = new Navigator(new SimpleTransitor(new Grid()));
            // With no pages at all, NextPage throws PageNotRegisteredException, not
            // InconsistentIndexException.
            Assert.Throws<PageNotRegisteredException>(() => empty.NextPage());
        }

        [Fact]
        public void LoadPagesRegistersThePagesOfAnAssembly()
        {
            Grid grid = new Grid();
            Navigator navigator = new Navigator(new SimpleTransitor(grid));
            // Every page of the assembly is registered and "Extra" is shown. The CustomHost page
            // is handed this navigator, as the check below shows.
            navigator.LoadPages(File.OpenRead(Library), "Extra");

            Assert.True(navigator.IsPageRegistered("Home"));
            Assert.True(navigator.IsPageRegistered("Shell"));
            Assert.Equal("Extra", Setup.Shown(grid));
            Assert.Same(navigator, ((IHostPage)navigator["CustomHost"]).Navigator);

            // Three bytes are no assembly, so loading them raises AssemblyLoadException.
            Assert.Throws<AssemblyLoadException>(() => navigator.LoadPages(new MemoryStream(new byte[] { 1, 2, 3 })));
        }

        [Fact]
        public void GoToPageLoadsAPagesLibraryFromARelativeUrl()
        {
            Grid grid = new Grid();
            Navigator navigator = new Navigator(new SimpleTransitor(grid));

            // The first call has to load Library, so the test waits for PageLoadCompleted, which
            // carries the requested path.
            Assert.Equal("Extra", Load(navigator, () => navigator.GoToPage("Extra", false, Library)).Path);
            Assert.Equal("Extra", Setup.Shown(grid));

            // Home is registered by the earlier load, so the test expects it shown at once without
            // waiting.
            navigator.GoToPage("Home", false, Library);
            Assert.Equal("Home", Setup.Shown(grid));

            // A failed load still raises the event, with the path and an Error, and the current
            // page stays Home.
            PageLoadCompletedEventArgs failed = Load(navigator, () => navigator.GoToPage("Missing", false, "Missing.dll"));
            Assert.Equal("Missing", failed.Path);
            Assert.NotNull(failed.Error);
            Assert.Equal("Home", navigator.CurrentPage);
        }

        [Fact]
        public void GoToPageLoadsAPagesLibraryFromAnAbsoluteUri()
        {
            TestApp app = new TestApp();
            Navigator navigator = new Navigator(new SimpleTransitor(new Grid()));
            // Absolute file URI of the same assembly, built from the test's base directory.
            Uri library = new Uri(Path.Combine(AppContext.BaseDirectory, Library));

            Assert.Null(Load(navigator, () => navigator.GoToPage("Extra", app, true, library)).Error);
            Assert.Same(navigator["Extra"], ((Shell)app.RootVisual).Content);
            Assert.True(navigator.IsIndexConsistent);
        }

        private static PageLoadCompletedEventArgs Load(Navigator navigator, Action goToPage)
        {
            PageLoadCompletedEventArgs loaded = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            // Subscribing before goToPage runs catches the event even if it is raised during the
            // call.
            navigator.PageLoadCompleted += (sender, e) => { loaded = e; done.Set(); };
            goToPage();
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "PageLoadCompleted was not raised");
            return loaded;
        }

        [Fact]
        public void RemovePageClearCacheAndDisposeForgetPages()
        {
            Navigator navigator = Setup.Navigator(new Grid());
            navigator.GoToPage("Home");
            navigator.GoToPage("About");
            navigator.GoToPage("Contact");
            // After this step back, About is current and Contact is the forward entry.
            navigator.GoBack();

            navigator.RemovePage("Contact");
            Assert.False(navigator.IsPageRegistered("Contact"));
            // Removing Contact drops its forward entry, so GoForward has nowhere to go.
            Assert.False(navigator.GoForward());
            navigator.RemovePage("Home");
            Assert.False(navigator.GoBack());
            Assert.Equal("About", navigator.CurrentPage);

            navigator.RegisterPage(new Home());
            navigator["Home"].IsPinned = true;
            // ClearCache(false) removes the unpinned About but keeps the pinned Home, while
            // ClearCache(true) removes pinned pages as well.
            navigator.ClearCache(false);
            Assert.Equal(new[] { "Home" }, navigator.Select(page => page.Path));
            navigator.ClearCache(true);
            Assert.Equal(0, navigator.PageCount);

            navigator = Setup.Navigator(new Grid());
            navigator.GoToPage("Home");
            // Dispose empties the registry and leaves CurrentPage as an empty string.
            navigator.Dispose();
            Assert.Equal(0, navigator.PageCount);
            Assert.Equal("", navigator.CurrentPage);
        }

        [Fact]
        public void TheApplicationHandsOutOneNavigator()
        {
            TestApp app = new TestApp();
            Navigator navigator = app.GetNavigator();

            Assert.Same(navigator, app.GetNavigator());
            Assert.Same(navigator, System.Windows.Application.Current.GetNavigator());
            // The root Shell's Navigator is that same instance.
            Assert.Same(navigator, ((Shell)app.RootVisual).Navigator);

            CustomHost host = new CustomHost();
            navigator.RegisterPage(host);
            Assert.Same(navigator, host.Navigator);

            // A plain Silverlight application replaces Current, so GetNavigator on it gives null,
            // and a new Shell's Navigator getter throws.
            new System.Windows.Application();
            Assert.Null(System.Windows.Application.Current.GetNavigator());
            Assert.Throws<NotImplementedException>(() => new Shell().Navigator);
        }
    }
}
