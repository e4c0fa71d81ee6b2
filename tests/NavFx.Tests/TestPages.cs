using System;
using System.Collections.Generic;
using System.Windows.Controls;
using NavFx;
using Xunit;

// Application.Current is one for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NavFx.Tests
{
    public class Home : Page { }

    public class About : Page { }

    public class Contact : Page { }

    // Registered by no test: it comes only from the test assembly read as a pages library.
    public class Extra : Page { }

    public class Shell : HostPage { }

    public class TestApp : NavFx.Application
    {
        public TestApp()
        {
            RootVisual = new Shell();
        }
    }

    // An application's own host page that is not a HostPage: RegisterPage hands it the navigator.
    public class CustomHost : UserControl, IHostPage
    {
        public string Path { get { return "CustomHost"; } }
        public bool IsPinned { get; set; }
        public Navigator Navigator { get; set; }
        public void SetContent(UserControl newContent) { }
    }

    // An IPage that is no UserControl.
    public class PlainPage : IPage
    {
        public string Path { get { return "PlainPage"; } }
        public bool IsPinned { get; set; }
    }

    // A custom transitor built on TransitorBase; it keeps each page pair it is handed.
    public class RecordingTransitor : TransitorBase
    {
        public List<Tuple<IPage, IPage>> Moves = new List<Tuple<IPage, IPage>>();

        public override void TransitionPage(IPage previousPage, IPage nextPage)
        {
            Moves.Add(Tuple.Create(previousPage, nextPage));
        }
    }

    public static class Setup
    {
        // A navigator with Home, About and Contact registered, showing its pages in the grid.
        public static Navigator Navigator(Grid grid)
        {
            Navigator navigator = new Navigator(new SimpleTransitor(grid));
            navigator.RegisterPage(new Home());
            navigator.RegisterPage(new About());
            navigator.RegisterPage(new Contact());
            return navigator;
        }

        public static string Shown(Grid grid)
        {
            Assert.Single(grid.Children);
            return ((IPage)grid.Children[0]).Path;
        }
    }
}
