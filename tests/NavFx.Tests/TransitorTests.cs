/*
 * Checks the two built-in transitors and TransitorBase. A FadeTransitor is expected to leave only
 * the next page in the grid and set both pages' opacities. Each transitor is expected to throw for
 * a missing target, an unsupported target or a page that is not a UserControl. TransitorBase
 * accepts applications, panels and user controls as targets.
 */
using System;
using System.Windows.Controls;
using NavFx;
using Xunit;

namespace NavFx.Tests
{
    public class TransitorTests
    {
        [Fact]
        public void FadeTransitorFadesThePreviousPageOutAndTheNextPageIn()
        {
            Grid grid = new Grid();
            Navigator navigator = Setup.Navigator(grid);
            navigator.Transitor = new FadeTransitor(grid, TimeSpan.FromSeconds(1));
            Home home = (Home)navigator["Home"];
            About about = (About)navigator["About"];

            navigator.GoToPage("Home");
            navigator.GoToPage("About");
            Assert.Equal("About", Setup.Shown(grid));
            // The page faded out ends at opacity 0, since the stub storyboard jumps straight to
            // its end value.
            Assert.Equal(0, home.Opacity);

            navigator.GoToPage("Home");
            Assert.Equal("Home", Setup.Shown(grid));
            // Coming back restores Home to 1 and fades About to 0.
            Assert.Equal(1, home.Opacity);
            Assert.Equal(0, about.Opacity);
        }

        [Fact]
        public void TransitorsRefuseMissingTargetsUnsupportedTargetsAndPages()
        {
            Assert.Throws<TargetNotSetException>(() => new SimpleTransitor().TransitionPage(null, new Home()));
            Assert.Throws<TargetNotSetException>(() => new FadeTransitor().TransitionPage(null, new Home()));
            // A plain object, or a page that is no host, is refused as a target.
            Assert.Throws<TargetNotSupportedException>(() => new SimpleTransitor(new object()));
            Assert.Throws<TargetNotSupportedException>(() => new SimpleTransitor(new Home()));
            Assert.Throws<TargetNotSupportedException>(() => new FadeTransitor().Target = new Home());
            // PlainPage implements IPage but is no UserControl.
            Assert.Throws<PageTypeNotSupportedException>(() => new SimpleTransitor(new Grid()).TransitionPage(null, new PlainPage()));
            Assert.Throws<PageTypeNotSupportedException>(() => new FadeTransitor(new Grid(), TimeSpan.Zero).TransitionPage(null, new PlainPage()));
        }

        [Fact]
        public void TransitorBaseTakesApplicationsPanelsAndUserControlsOnly()
        {
            RecordingTransitor transitor = new RecordingTransitor();
            TestApp app = new TestApp();
            transitor.Target = app;
            Assert.Same(app, transitor.Target);
            transitor.Target = new Grid();
            // TransitorBase accepts a Home page here, although SimpleTransitor refuses the same
            // target.
            transitor.Target = new Home();

            Assert.Throws<TargetNotSupportedException>(() => transitor.Target = "Home");
            // The refused assignment leaves the previous target in place.
            Assert.IsType<Home>(transitor.Target);
        }
    }
}
