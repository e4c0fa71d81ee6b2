/*
 * Shows a user control as the content of a WPF page, and gets its navigator from the running
 * application instead of storing one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NavFx;

namespace NavFx
{
    public class HostPage : Page, IHostPage
    {
        public virtual void SetContent(System.Windows.Controls.UserControl newContent) {
            this.Content = newContent;
        }

        public virtual Navigator Navigator { 
			get{ 
				// The navigator exists only when the application implements IApplication.
				// Otherwise the getter throws, and the setter always throws.
				if(Application.Current is IApplication){
					return ((IApplication)Application.Current).GetNavigator();
				}
				throw new NotImplementedException();
			}
			set{ throw new NotImplementedException();}
		}
    }
}
