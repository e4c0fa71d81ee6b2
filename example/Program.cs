/*
 * Builds a small NavFx application whose root visual is a Shell host page, and drives its
 * navigator through registration, direct jumps, the next and previous pages in registration order,
 * history steps, loading a page from an assembly file, and fade transitions. After each step it
 * prints the path of the page now shown. The transitor must be set before the first GoToPage.
 * Pages shown through a SimpleTransitor on the application end up as the Shell's content.
 */
using System;
using System.Threading;
using System.Windows.Controls;
using NavFx;

namespace Example
{
    public class Shell : HostPage
    {
    }

    public class Home : Page
    {
    }

    public class About : Page
    {
    }

    public class Contact : Page
    {
    }

    public class App : NavFx.Application
    {
        public App()
        {
            // The root Shell is the host page that SimpleTransitor(app) fills, so Show can read
            // shell.Content.
            RootVisual = new Shell();
        }
    }

    public static class Program
    {
        public static void Main()
        {
            App app = new App();
            Shell shell = (Shell)app.RootVisual;
            // This is the same navigator that app.GetNavigator() returns.
            Navigator navigator = System.Windows.Application.Current.GetNavigator();
            navigator.Transitor = new SimpleTransitor(app);
            navigator.RegisterPage(new Home());
            navigator.RegisterPage(new About());

            navigator.GoToPage("Home", true);
            Show("GoToPage(\"Home\", true)", shell.Content);
            navigator.NextPage();
            Show("NextPage()", shell.Content);
            navigator.PreviousPage();
            Show("PreviousPage()", shell.Content);
            navigator.GoBack();
            Show("GoBack()", shell.Content);
            navigator.GoForward();
            Show("GoForward()", shell.Content);

            // Contact is not registered by hand: it comes from this program's own assembly file, read as a pages library.
            ManualResetEventSlim loaded = new ManualResetEventSlim();
            // The library loads asynchronously, so the handler has to be attached before GoToPage
            // starts the load.
            navigator.PageLoadCompleted += (sender, e) => loaded.Set();
            navigator.GoToPage("Contact", false, "Example.dll");
            // If the event never comes, the program fails after 30 seconds rather than waiting
            // forever.
            if (!loaded.Wait(TimeSpan.FromSeconds(30)))
                throw new TimeoutException("The pages library did not load.");
            Show("GoToPage(\"Contact\", false, \"Example.dll\")", shell.Content);

            Grid grid = new Grid();
            // From here on, pages go into a bare grid rather than the Shell.
            navigator.Transitor = new FadeTransitor(grid, TimeSpan.FromSeconds(1));
            navigator.GoToPage("Home");
            // The last child of the grid is the page just shown.
            Show("FadeTransitor: GoToPage(\"Home\")", grid.Children[grid.Children.Count - 1]);
            navigator.GoToPage("About");
            Show("FadeTransitor: GoToPage(\"About\")", grid.Children[grid.Children.Count - 1]);
        }

        private static void Show(string step, System.Windows.UIElement page)
        {
            // Every page that reaches here derives from Page, so the cast to IPage holds.
            Console.WriteLine("{0}: {1} is shown", step, ((IPage)page).Path);
        }
    }
}
