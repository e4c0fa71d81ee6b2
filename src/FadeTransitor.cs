using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows;

namespace NavFx
{
    ///<summary>
    ///An ITransitor implementation that fades in one page and out the previous one
    ///</summary>
    public class FadeTransitor : ITransitor
    {
        /// <summary>
        /// Only ever holds a Panel, because the setter rejects everything else and the fade
        /// handlers cast it back to Panel.
        /// </summary>
        private object target = null;
        /// <summary>
        /// This field and nextPage carry the pages from TransitionPage to the Completed handlers. A
        /// second TransitionPage before the fade-out ends overwrites them.
        /// </summary>
        private UserControl currentPage = null;
        private UserControl nextPage = null;
        private TimeSpan duration;

        ///<summary>
        ///The Target of the FadeTransitor, must be of a supported control type, currently only Panels and elements based on it are supported.
        ///</summary>
        public object Target
        {
            get
            {
                return target;
            }
            set
            {
                // Types derived from Panel pass as well. Null fails the test and throws.
                if (value is Panel)
                    target = value;
                else
                    throw new TargetNotSupportedException(
                        "The object is not a valid target for FadeTransitor, which only supports Panel or elements that derive from it.");
            }
        }

        ///<summary>
        ///The duration of the fade in/out operation
        ///</summary>
        public TimeSpan Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }


        ///<summary>
        ///Transitions from the current page to the next page, fading out the previous and fading in the next page.
        ///</summary>
        ///<remarks>
        ///Current implementation only supports UserControl as base type for pages.
        ///</remarks>
        ///<param name="previousPage">The page that is currently shown</param>
        ///<param name="nextPage">The page that should be shown</param>
        public void TransitionPage(IPage previousPage, IPage nextPage)
        {
            if (Target == null)
                throw new TargetNotSetException();

            if (nextPage is UserControl)
            {
                this.nextPage = (nextPage as UserControl); //sets the where next page will be instantiated later on
                currentPage = (previousPage as UserControl); //sets the current page to the page that should be disposed of later on

                // Fade-out and fade-in each take half of Duration. For example, 2 s gives 1 s out
                // and then 1 s in.
                TimeSpan halfDuration = TimeSpan.FromSeconds(Duration.TotalSeconds / 2);
                Duration d = new Duration(halfDuration);

                DoubleAnimation outAnimation = new DoubleAnimation();
                outAnimation.Duration = d;
                // No From is set, so the fade starts at the page's current Opacity.
                outAnimation.To = 0;

                Storyboard fadeOut = new Storyboard();
                fadeOut.Duration = d;
                fadeOut.Children.Add(outAnimation);
                // The old page is removed and the new one added only after the fade-out ends, in
                // fadeOut_Completed.
                fadeOut.Completed += new EventHandler(fadeOut_Completed);

                Storyboard.SetTarget(outAnimation, currentPage);
                // Set the animation to target the Opacity property.
                Storyboard.SetTargetProperty(outAnimation, new PropertyPath("Opacity"));

                fadeOut.Begin();
                
            }
            else
                throw new PageTypeNotSupportedException("Only UserControl is supported as the base type for pages handled by the FadeTransitor"); 
        }

        /// <summary>
        /// This is the second half: it removes the old page from the panel, then adds the next page
        /// and fades it in from 0 to 1.
        /// </summary>
        void fadeOut_Completed(object sender, EventArgs e)
        {
            Storyboard sb = sender as Storyboard;
            sb.Stop();

            (Target as Panel).Children.Remove(currentPage); //Remove the old page
            currentPage = null;

            TimeSpan halfDuration = TimeSpan.FromSeconds(Duration.TotalSeconds / 2);
            Duration d = new Duration(halfDuration);

            DoubleAnimation inAnimation = new DoubleAnimation();
            inAnimation.Duration = d;
            // From 0 makes the page start invisible, even if its own Opacity is 1 when it is
            // added.
            inAnimation.From = 0;
            inAnimation.To = 1;

            Storyboard fadeIn = new Storyboard();
            fadeIn.Duration = d;
            fadeIn.Children.Add(inAnimation);
            fadeIn.Completed += new EventHandler(fadeIn_Completed);

            Storyboard.SetTarget(inAnimation, nextPage);
            // Set the animation to target the Opacity property.
            Storyboard.SetTargetProperty(inAnimation, new PropertyPath("Opacity"));

            (Target as Panel).Children.Add(nextPage); //Add the next page

            fadeIn.Begin();
        }

        void fadeIn_Completed(object sender, EventArgs e)
        {
            Storyboard sb = sender as Storyboard;
            sb.Stop();
        }

        ///<summary>
        ///Constructs a new default FadeTransitor instance, you must manually set the Target property before use
        ///</summary>
        public FadeTransitor()
        {
            // The default total is two seconds, so each half takes one second.
            Duration = TimeSpan.FromSeconds(2);
        }

        ///<summary>
        ///Constructs a new FadeTransitor instance.
        ///</summary>
        ///<param name="target">The Panel where all pages will be injected</param>
        ///<param name="duration">The duration of the fade in/out operation</param>
        public FadeTransitor(Panel target, TimeSpan duration)
        {
            // This assignment goes through the setter, so a null target throws
            // TargetNotSupportedException here.
            Target = target;
            Duration = duration;
        }

    }
}
