using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Controls;
using System.Reflection;
using System.Windows;
using System.Net;

namespace NavFx
{
    ///<summary>
    ///The Navigator class is the heart of NavFx, this is where all pages are registered and fetched.
    ///</summary>
    ///<remarks>
    ///A common scenario would be:
    ///<code>var app = Application.Current as IApplication;
    ///
    ///app.GetNavigator().Transitor = new SimpleTransitor(nextApp);
    ///app.GetNavigator().GoToPage("MyTargetPage", MyTargetApp, true);
    ///</code>
    ///<para>
    ///The example shows how to use a Navigator instance.
    ///In the first line we fetch the navigator, notice that we have Application implement IApplication allows use to return a Navigator instance.
    ///
    ///At this point you would need to call LoadPages to get the pages that will navigated to, but our example does not.
    ///</para>
    ///</remarks>
    public class Navigator : IDisposable, IEnumerable<IPage>
    {
        /// <summary>
        /// -1 means no page is current by index. IsIndexConsistent treats -1 together with an empty
        /// CurrentPage as consistent.
        /// </summary>
        private int currentIndex = -1;
        /// <summary>
        /// Keys are page paths. Insertion order defines the indices used by NextPage, PreviousPage,
        /// CurrentIndex and the integer indexer.
        /// </summary>
        private OrderedDictionary<String, IPage> pages = null;
        /// <summary>
        /// Holds the paths left by GoBack, which GoForward replays. It is cleared by every
        /// GoToPage, NextPage or PreviousPage that moves.
        /// </summary>
        private Stack<String> forwardHistory = null;
        /// <summary>
        /// The top of this stack is CurrentPage. An empty stack means no page has been shown yet.
        /// </summary>
        private Stack<String> pageHistory = null;
        /// <summary>
        /// Null until it is set. Every navigation method throws TransitorNotSetException while it
        /// is null.
        /// </summary>
        private ITransitor transitor = null;

        #region Properties

        ///<summary>
        ///The 'lazy' fetcher for page list.
        ///</summary>
        ///<remarks>
        ///This method automatically creates the Dictionary in a non-thread safe manner if it is null.
        ///</remarks>
        private OrderedDictionary<String, IPage> Pages
        {
            get
            {
                if (pages == null)
                    pages = new OrderedDictionary<string, IPage>();
                return pages;
            }
            set
            {
                // Dispose sets this to null, and the getter then recreates an empty dictionary on
                // the next access.
                pages = value;
            }
        }

        ///<summary>
        ///The 'lazy' fetcher for the forward navigation stack.
        ///</summary>
        ///<remarks>
        ///This method automatically creates the Stack in a non-thread safe manner if it is null.
        ///</remarks>
        private Stack<String> ForwardHistory
        {
            get
            {
                if (forwardHistory == null)
                    forwardHistory = new Stack<string>();
                return forwardHistory;
            }
            set
            {
                forwardHistory = value;
            }
        }

        ///<summary>
        ///The 'lazy' fetcher for the backwards navigation stack.
        ///</summary>
        ///<remarks>
        ///This method automatically creates the Stack in a non-thread safe manner if it is null.
        ///</remarks>
        private Stack<String> PageHistory
        {
            get
            {
                if (pageHistory == null)
                    pageHistory = new Stack<string>();
                return pageHistory;
            }
            set
            {
                pageHistory = value;
            }
        }

        ///<summary>
        ///A transitor is the component responsible for actually transitioning from the current page to the next one.
        ///</summary>
        public ITransitor Transitor
        {
            get
            {
                return transitor;
            }
            set
            {
                transitor = value;
            }
        }

        #endregion

        #region Private Methods

        ///<summary>
        ///This is a function designed to remove all occurences of the input string while maintaining the order.
        ///</summary>
        ///<param name="stack">The stack to lookup and remove values from</param>
        ///<param name="value">The string value to remove from the stack, if found</param>
        private void removeFromStack(Stack<String> stack, String value)
        {
            // Removes every occurrence, not just the first. For example, A,B,A,C from top to
            // bottom with value A leaves B,C.
            Stack<String> tmp = new Stack<string>();

            int count = stack.Count;
            for (int i = 0; i < count; i++)
            {
                if (stack.Peek() == value)
                {
                    stack.Pop();
                    continue;
                }

                tmp.Push(stack.Pop());
            }

            // tmp holds the survivors in reverse, so pushing them back restores the original
            // order.
            count = tmp.Count;
            for (int i = 0; i < count; i++)
            {
                stack.Push(tmp.Pop());
            }
        }

        #endregion

        #region Events

        ///<summary>
        ///An event that is raised when a Library has been called asynchronously and all pages are loaded to the navigator,
        ///or when the Library failed to load, with the failure in its Error.
        ///</summary>
        public event EventHandler<PageLoadCompletedEventArgs> PageLoadCompleted;

        #endregion

        #region Public Methods

        ///<summary>
        ///Registers a page to the Navigator instance, the Navigator will then be able to find and navigate to this page.
        ///</summary>
        ///<param name="page">An IPage implemented type that will be registered.</param>
        public void RegisterPage(IPage page)
        {
            // A duplicate path is ignored and the first registered instance stays. A null page
            // throws on page.Path.
            if (!IsPageRegistered(page.Path))
            {
                // HostPage itself is excluded. Any other IHostPage gets this Navigator assigned.
                if(page is IHostPage && !(page is HostPage))
                {
                    // A setter that throws NotImplementedException still lets the page register.
                    // Any other exception propagates and the page is not added.
                    try
                    {
                        (page as IHostPage).Navigator = this;
                    }
                    catch(System.NotImplementedException)
                    {
                        
                    }
                    catch
                    {
                        throw;
                    }
                }

                Pages.Add(page.Path, page);
            }
        }

        ///<summary>
        ///Determines if a page has been registered in the Navigator instance, using the navigation path to identify it.
        ///</summary>
        ///<param name="path">The virtual page path used when registering the page type.</param>
        ///<returns>True if the page has been registered, false otherwise.</returns>
        public bool IsPageRegistered(String path)
        {
            // With no pages registered, every path gives false without a lookup.
            if (Pages.Count > 0)
                return Pages.ContainsKey(path);
            return false;
        }

        ///<summary>
        ///Navigates the current host to the page registered using the specified path.
        ///</summary>
        ///<remarks>
        ///The page path specified does not update the current index
        ///</remarks>
        ///<param name="path">The virtual page path used when registering the page type.</param>
        public void GoToPage(String path)
        {
            // CurrentIndex is not updated, so a later NextPage or PreviousPage can throw
            // InconsistentIndexException.
            GoToPage(path, false);
        }

        ///<summary>
        ///Sets the registered page at the target path as the navigation target and navigates it to the given page path.
        ///</summary>
        ///<remarks>
        ///When calling this overload, the current index is not updated.
        ///
        ///Do not use this method when calling with an HostPage is registered with this navigator, since the current 
        ///host of that type does not have a root navigator.
        ///</remarks>
        ///<param name="path">Path used when registering the page type.</param>
        ///<param name="targetPath">Path of the registered page that should be the new navigation target.</param>
        public void GoToPage(String path, String targetPath)
        {
            GoToPage(path, targetPath, false);
        }

        ///<summary>
        ///Sets the registered page at the target path as the navigation target and navigates it to the given page path.
        ///</summary>
        ///<remarks>
        ///Do not use this method when calling with an HostPage is registered with this navigator, since the current 
        ///host of that type does not have a root navigator.
        ///</remarks>
        ///<param name="path">Path used when registering the page type.</param>
        ///<param name="targetPath">Path of the registered page that should be the new navigation target.</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>    
        public void GoToPage(String path, String targetPath, Boolean updateIndex)
        {
            // The target-taking overloads set Transitor.Target before delegating. The new target
            // stays in place even if the delegated navigation then throws.
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (String.IsNullOrEmpty(targetPath))
                throw new ArgumentException("Missing argument", "targetPath");

            // The target must itself be a registered page. The transitor's Target setter may still
            // reject it with TargetNotSupportedException.
            if (!IsPageRegistered(targetPath))
                throw new PageNotRegisteredException(String.Format("No page registered with path: {0}", targetPath));

            Transitor.Target = GetPage(targetPath);

            GoToPage(path, updateIndex);
        }

        ///<summary>
        ///Loads the targeted library and navigates the current host to the given page path, 
        ///calling the PageLoadCompleted event when done.
        ///</summary>
        ///<remarks>
        ///You can use this method regardless if the host is an IHostPage instance or not.
        ///</remarks>
        ///<param name="path">Path used when registering the page type.</param>
        ///<param name="targetPath">Path of the registered page that should be the new navigation target.</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>
        ///<param name="libraryUri">A URI to the library to load and fetch page types from, only the path part of the URI is used.</param>
        public void GoToPage(String path, String targetPath, Boolean updateIndex, Uri libraryUri)
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            // Only null is rejected here, and an empty targetPath goes on to GetPage.
            if (targetPath == null)
                throw new ArgumentException("Missing argument", "targetPath");

            if (libraryUri == null)
                throw new ArgumentException("Missing argument", "libraryUri");

            // No registration check comes before this lookup.
            Transitor.Target = GetPage(targetPath);

            GoToPage(path, updateIndex, libraryUri);
        }

        ///<summary>
        ///Loads the targeted library and navigates the current host to the given page path, 
        ///calling the PageLoadCompleted event when done.
        ///</summary>
        ///<remarks>
        ///You can use this method regardless if the host is an IHostPage instance or not.
        ///</remarks>
        ///<param name="path">Path used when registering the page type.</param>
        ///<param name="targetPath">Path of the registered page that should be the new navigation target.</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>
        ///<param name="libraryUrl">A relative path to the library from the host application's file path, i.e: 'Views/Pages.dll'</param>
        public void GoToPage(String path, String targetPath, Boolean updateIndex, String libraryUrl)
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (String.IsNullOrEmpty(targetPath))
                throw new ArgumentException("Missing argument", "targetPath");

            if (String.IsNullOrEmpty(libraryUrl))
                throw new ArgumentException("Missing argument", "libraryUrl");

            Transitor.Target = GetPage(targetPath);

            GoToPage(path, updateIndex, libraryUrl);
        }

        ///<summary>
        ///Navigates the current host to the given page path.
        ///</summary>
        ///<param name="path">Path used when registering the page type.</param>
        ///<param name="targetPage">The HostPage that should be the new navigation target</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>  
        public void GoToPage(String path, IHostPage targetPage, Boolean updateIndex)
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (targetPage == null)
                throw new ArgumentException("Missing argument", "targetPage");

            // The host page becomes the target directly, without any registration check.
            Transitor.Target = targetPage;

            GoToPage(path, updateIndex);
        }

        ///<summary>
        ///Loads the targeted library and navigates the current host to the given page path, 
        ///calling the PageLoadCompleted event when done.
        ///</summary>
        ///<remarks>
        ///You can use this method regardless if the host is an IHostPage instance or not.
        ///</remarks>
        ///<param name="path">Path used when registering the page type.</param>
        ///<param name="targetPage">The HostPage that should be navigated to.</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>
        ///<param name="libraryUri">A URI to the library to load and fetch page types from, only the path part of the URI is used.</param>
        public void GoToPage(String path, IHostPage targetPage, Boolean updateIndex, Uri libraryUri)
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (targetPage == null)
                throw new ArgumentException("Missing argument", "targetPage");

            if (libraryUri == null)
                throw new ArgumentException("Missing argument", "libraryUri");

            Transitor.Target = targetPage;

            GoToPage(path, updateIndex, libraryUri);
        }

        ///<summary>
        ///Loads the targeted library and navigates the current host to the given page path, 
        ///calling the PageLoadCompleted event when done.
        ///</summary>
        ///<remarks>
        ///Do not use this method when the current host is an HostPage since the HostPage instance does not have a root navigator.
        ///</remarks>
        ///<param name="path">Path used when registering the page type.</param>
        ///<param name="targetPage">The HostPage that should be navigated to.</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>
        ///<param name="libraryUrl">A relative path to the library from the host application's file path, i.e: 'Views/Pages.dll'</param>
        public void GoToPage(String path, IHostPage targetPage, Boolean updateIndex, String libraryUrl)
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (targetPage == null)
                throw new ArgumentException("Missing argument", "targetPage");

            if (String.IsNullOrEmpty(libraryUrl))
                throw new ArgumentException("Missing argument", "libraryUrl");

            Transitor.Target = targetPage;

            GoToPage(path, updateIndex, libraryUrl);
        }

        ///<summary>
        ///Navigates the current host to the given page path.
        ///</summary>
        ///<param name="path">Path used when registering the page type.</param>
        ///<param name="targetApp">The Application that should be navigated to.</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>  
        public void GoToPage(String path, System.Windows.Application targetApp, Boolean updateIndex)
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (targetApp == null)
                throw new ArgumentException("Missing argument", "targetApp");

            // Whether an Application is accepted depends on the transitor. FadeTransitor accepts
            // only a Panel and throws here.
            Transitor.Target = targetApp;

            GoToPage(path, updateIndex);
        }

        ///<summary>
        ///Loads the targeted library and navigates the current host to the given page path, 
        ///calling the PageLoadCompleted event when done.
        ///</summary>
        ///<param name="path">Path used when registering the page type.</param>
        ///<param name="targetApp">The Application that should be navigated to.</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>  
        ///<param name="libraryUri">A URI to the library to load and fetch page types from, only the path part of the URI is used.</param>
        public void GoToPage(String path, System.Windows.Application targetApp, Boolean updateIndex, Uri libraryUri)
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (targetApp == null)
                throw new ArgumentException("Missing argument", "targetApp");

            if (libraryUri == null)
                throw new ArgumentException("Missing argument", "libraryUri");

            Transitor.Target = targetApp;

            GoToPage(path, updateIndex, libraryUri);
        }

        ///<summary>
        ///Loads the targeted library and navigates the current host to the given page path, 
        ///calling the PageLoadCompleted event when done.
        ///</summary>
        ///<param name="path">Path used when registering the page type.</param>
        ///<param name="targetApp">The Application that should be navigated to.</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>  
        ///<param name="libraryUrl">A relative path to the library from the host application's file path, i.e: 'Views/Pages.dll'</param>
        public void GoToPage(String path, System.Windows.Application targetApp, Boolean updateIndex, String libraryUrl)
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (targetApp == null)
                throw new ArgumentException("Missing argument", "targetApp");

            if (String.IsNullOrEmpty(libraryUrl))
                throw new ArgumentException("Missing argument", "libraryUrl");

            Transitor.Target = targetApp;

            GoToPage(path, updateIndex, libraryUrl);
        }

        ///<summary>
        ///Navigates the current host to the page registered using the specified path.
        ///</summary>
        ///<param name="path">The virtual page path used when registering the page type.</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>
        public void GoToPage(String path, Boolean updateIndex)
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (String.IsNullOrEmpty(path))
                throw new ArgumentException("Missing argument", "path");

            // This is checked before any history change, so an unregistered path leaves history
            // and index untouched.
            if (!Pages.ContainsKey(path))
                throw new PageNotRegisteredException(String.Format("No page registered with path: {0}", path));

            // Navigating to the current page does nothing: there is no push and no transition, and
            // CurrentIndex is not updated even when updateIndex is true. The first navigation
            // always proceeds, because CurrentPage is empty then.
            if (!CurrentPage.Equals(path))
            {
                IPage prevPage = null;
                // On the first navigation there is no previous page, so the transitor receives
                // null.
                if (PageHistory.Count > 0)
                    prevPage = Pages[CurrentPage];
                IPage nextPage = Pages[path];

                PageHistory.Push(path);

                // A new navigation discards the forward history.
                ForwardHistory.Clear();

                if (updateIndex)
                {
                    // The index is the path's position in registration order. For example, pages
                    // A,B,C and path "C" give CurrentIndex 2.
                    int i = 0;
                    foreach (KeyValuePair<String, IPage> kvp in Pages)
                    {
                        if (kvp.Value.Path == path)
                            CurrentIndex = i;

                        i++;
                    }
                }

                // History and index are already updated when the transitor runs.
                Transitor.TransitionPage(prevPage, nextPage);
            }
        }

        ///<summary>
        ///Loads the targeted library and navigates the current host to the given page path, 
        ///calling the PageLoadCompleted event when done.
        ///</summary>
        ///<param name="path">The virtual page path used when registering the page type.</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>
        ///<param name="libraryUri">A URI to the library to load and fetch page types from, only the path part of the URI is used.</param>
        public void GoToPage(String path, Boolean updateIndex, Uri libraryUri)
        {
            // The library is downloaded only for an unregistered path. Otherwise navigation is
            // immediate and PageLoadCompleted is not raised.
            if (!IsPageRegistered(path))
            {
                WebClient client = new WebClient();
                // A relative libraryUri resolves against the application's base directory.
                client.BaseAddress = AppDomain.CurrentDomain.BaseDirectory;
                // The target path travels in a request header, so LibraryLoadCompleted can read it
                // back from the WebClient. The header is also sent with the request.
                client.Headers["TargetPage"] = path;
                client.OpenReadCompleted += new OpenReadCompletedEventHandler(LibraryLoadCompleted);
                // This is asynchronous, and updateIndex rides along as the user state. The method
                // returns before the library is loaded.
                client.OpenReadAsync(libraryUri, updateIndex);
            }
            else
                GoToPage(path, updateIndex);
        }

        ///<summary>
        ///Loads the targeted library and navigates the current host to the given page path, 
        ///calling the PageLoadCompleted event when done.
        ///</summary>
        ///<param name="path">The virtual page path used when registering the page type.</param>
        ///<param name="updateIndex">Indicates whether the path should be the new current index.</param>
        ///<param name="libraryUrl">A relative path to the library from the host application's file path, i.e: 'Views/Pages.dll'</param>
        public void GoToPage(String path, Boolean updateIndex, String libraryUrl)
        {
            // UriKind.Relative makes an absolute URL string throw UriFormatException.
            Uri uri = new Uri(libraryUrl, UriKind.Relative);
            GoToPage(path, updateIndex, uri);
        }

        ///<summary>
        ///An event handler method for library load completion.
        ///</summary>
        private void LibraryLoadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            // A failed or cancelled download skips LoadPages. Listeners still get the path, with
            // Error set from the download.
            if (e.Error == null && !e.Cancelled)
            {
                WebClient client = (WebClient)sender;
                var path = client.Headers["TargetPage"];

                // LoadPages disposes the stream. The pages must be registered before GoToPage,
                // which throws PageNotRegisteredException if the library lacks the path.
                LoadPages(e.Result);
                GoToPage(path, (Boolean)e.UserState);

                // Raised only after navigation returns. If LoadPages or GoToPage throws, no event
                // is raised.
                if (PageLoadCompleted != null)
                    PageLoadCompleted(this, new PageLoadCompletedEventArgs(path));
            }
            else if (PageLoadCompleted != null)
                PageLoadCompleted(this, new PageLoadCompletedEventArgs(((WebClient)sender).Headers["TargetPage"]) { Error = e.Error });
        }

        ///<summary>
        ///Moves the Navigator to the index after the current index, passing the current and requested page to the Transitor.TransitionPage method.
        ///</summary>
        ///<returns>True if a further page follows the new current page, false otherwise.</returns>
        public Boolean NextPage()
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (Pages.Count == 0)
                throw new PageNotRegisteredException("No pages have been registered");

            if (!IsIndexConsistent)//Check if the CurrentIndex and CurrentPage are consistent with each other, if not - the calling method should update CurrentIndex
                throw new InconsistentIndexException();

            // The index is incremented first and rolled back past the end. For example, with 3
            // pages index 2 becomes 3, then 2 again, and the method returns false. From -1 the
            // first call shows index 0.
            CurrentIndex++;

            //Check if this is the last page, if it is then stop - else transition to the page
            if (CurrentIndex >= Pages.Count)
            {
                CurrentIndex--;
                return false;
            }

            IPage currPage = null;

            // CurrentPage is empty only before any navigation, and then the transitor gets null.
            if(!String.IsNullOrEmpty(CurrentPage))
                currPage = Pages[CurrentPage];
            IPage nextPage = Pages.ElementAt(CurrentIndex).Value;
            PageHistory.Push(nextPage.Path);

            ForwardHistory.Clear();
            Transitor.TransitionPage(currPage, nextPage);

            // With 3 pages, moving to index 1 returns true and moving to index 2 returns false.
            return CurrentIndex < (Pages.Count - 1);
        }

        ///<summary>
        ///Moves the Navigator to the index before the current index, passing the current and requested page to the Transitor.TransitionPage method.
        ///</summary>
        ///<returns>True if a further page precedes the new current page, false otherwise.</returns>
        public Boolean PreviousPage()
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (Pages.Count == 0)
                throw new PageNotRegisteredException("No pages have been registered");

            if (!IsIndexConsistent)//Check if the CurrentIndex and CurrentPage are consistent with each other, if not - the calling method should update CurrentIndex
                throw new InconsistentIndexException();

            // From index 0 this goes to -1, is rolled back, and returns false.
            CurrentIndex--;

            //Check if this is the first page, if it is then stop - else transition to the page
            if (CurrentIndex < 0)
            {
                CurrentIndex++;
                return false;
            }

            IPage currPage = null;

            if(!String.IsNullOrEmpty(CurrentPage))
                currPage = Pages[CurrentPage];
            IPage nextPage = Pages.ElementAt(CurrentIndex).Value;
            PageHistory.Push(nextPage.Path);

            ForwardHistory.Clear();
            Transitor.TransitionPage(currPage, nextPage);

            // Returns true while the new index is above 0.
            return CurrentIndex > 0;
        }

        ///<summary>
        ///Moves the Navigator to the page made current by the last backwards navigation, passing the current and requested page to the Transitor.TransitionPage method.
        ///</summary>
        ///<remarks>
        ///When calling this method the CurrentIndex is not modified to match the new CurrentPage value.
        ///</remarks>
        ///<returns>True if forward history remains after the transition, false otherwise.</returns>
        public Boolean GoForward()
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            if (ForwardHistory.Count == 0)
                return false;

            IPage currPage = null;
            if(!String.IsNullOrEmpty(CurrentPage))
                currPage = Pages[CurrentPage];
            // The popped path is looked up directly. RemovePage also purges ForwardHistory, so the
            // path is still registered.
            IPage nextPage = Pages[ForwardHistory.Pop()];
            // Pushed so that a later GoBack can leave this page again. CurrentIndex stays as it
            // was.
            PageHistory.Push(nextPage.Path);

            Transitor.TransitionPage(currPage, nextPage);

            return ForwardHistory.Count > 0;
        }

        ///<summary>
        ///Moves the Navigator to the previous page in the navigation stack, passing the current and requested page to the Transitor.TransitionPage method.
        ///</summary>
        ///<remarks>
        ///When calling this method the CurrentIndex is not modified to match the new CurrentPage value.
        ///</remarks>
        ///<returns>True if backward history remains after the transition, false otherwise.</returns>
        public Boolean GoBack()
        {
            if (Transitor == null)
                throw new TransitorNotSetException();

            // Needs at least two entries: the page shown now and one to return to.
            if (PageHistory.Count < 2)
                return false;

            IPage prevPage = null;
            // Pops the page being left, and the entry beneath it becomes CurrentPage.
            if(!String.IsNullOrEmpty(CurrentPage))
                prevPage = Pages[PageHistory.Pop()];
            IPage currPage = Pages[CurrentPage];
            // The page being left is kept for GoForward.
            ForwardHistory.Push(prevPage.Path);

            // The transition runs from the page being left to the page now on top.
            Transitor.TransitionPage(prevPage, currPage);

            // True while another GoBack would still move.
            return PageHistory.Count > 1;
        }

        ///<summary>
        ///Registers any page types implementing the IPage interface to the Navigator instance calling the method.
        ///</summary>
        ///<param name="assemblyStream">A stream of a loaded dll which contains your pages to register.</param>
        public void LoadPages(Stream assemblyStream)
        {
            LoadPages(assemblyStream, null);
        }

        ///<summary>
        ///Registers any page types implementing the IPage interface to the Navigator instance calling the method.
        ///</summary>
        ///<param name="assemblyStream">A stream of a loaded dll which contains your pages to register.</param>
        ///<param name="initialPagePath">The path of a page to be navigated to, after all pages have been loaded. 
        ///Leave this parameter to null for default behaviour.</param>
        public void LoadPages(Stream assemblyStream, String initialPagePath)
        {
            // The caller's stream is disposed when loading ends, whether or not it succeeds.
            using (Stream stream = assemblyStream)
            {
                AssemblyPart part = new AssemblyPart();
                Assembly assembly = null;
                try
                {
                    // Any load failure is wrapped in AssemblyLoadException before any page is
                    // registered.
                    assembly = part.Load(assemblyStream);
                }
                catch (Exception ex)
                {
                    throw new AssemblyLoadException("Failed to load assembly from stream. LoadPages could not register any pages.", ex);
                }

                foreach (Type type in assembly.GetTypes())
                {
                    foreach (Type interfaceType in type.GetInterfaces())
                    {
                        // GetInterfaces includes inherited interfaces, so indirect IPage
                        // implementers match too. Each one is built with its parameterless
                        // constructor. A type that cannot be built that way throws and stops the
                        // loop, and pages registered earlier remain.
                        if (interfaceType.Equals(typeof(IPage)))
                        {
                            IPage page = (IPage)assembly.CreateInstance(type.FullName);
                            RegisterPage(page);
                            // Only one instance is created per type.
                            break;
                        }
                    }
                }

                // This initial navigation uses GoToPage(path), so CurrentIndex is not updated.
                if (!String.IsNullOrEmpty(initialPagePath))
                    GoToPage(initialPagePath);
            }
        }

        ///<summary>
        ///An indicator for if the CurrentPage and CurrentIndex are in synch.
        ///</summary>
        public Boolean IsIndexConsistent
        {
            get
            {
                // For example, with pages A,B,C and CurrentIndex 1, the state is consistent only
                // when CurrentPage is "B".
                if (Pages.Count > CurrentIndex && CurrentIndex >= 0)
                    return Pages.ElementAt(CurrentIndex).Value.Path == CurrentPage;

                // An out-of-range index counts as consistent only in the initial state: -1 and no
                // history.
                return CurrentIndex == -1 && CurrentPage == String.Empty;
            }
        }

        ///<summary>
        ///The count of pages registered in this instance of the Navigator.
        ///</summary>
        public Int32 PageCount
        {
            get
            {
                return Pages.Count;
            }
        }

        ///<summary>
        ///The current page in navigation history, which is defaulting to an empty string if no page has been made current.
        ///</summary>
        public String CurrentPage
        {
            get
            {
                // Derived from the top of the history, not stored separately.
                if (PageHistory.Count > 0)
                    return PageHistory.Peek();
                else
                    return String.Empty;
            }
        }

        ///<summary>
        ///The current page's index in the navigation stack.
        ///</summary>
        public Int32 CurrentIndex
        {
            get
            {
                return currentIndex;
            }
            // Unchecked. An out-of-range value makes IsIndexConsistent false, so NextPage and
            // PreviousPage throw.
            set
            {
                currentIndex = value;
            }
        }

        ///<summary>
        ///This method removes all registered pages from the Navigator instance if the first parameter is true, 
        ///setting the parameter to false removes all pages except the pinned pages.
        ///</summary>
        ///<param name="clearPinned">A boolean to indicate whether all pages including pinned pages should be removed.</param>
        public void ClearCache(Boolean clearPinned)
        {
            // Keys are copied first because RemovePage changes Pages during the loop.
            var pageArray = Pages.Keys.ToArray();
            foreach (var _path in pageArray)
            {
                IPage page = Pages[_path];

                if (page.IsPinned && !clearPinned)
                    continue;

                // RemovePage also drops the path from both histories, so CurrentPage can change.
                // CurrentIndex is not adjusted.
                RemovePage(page.Path);
            }
        }

        ///<summary>
        ///Removes a page from the Navigator instance.
        ///</summary>
        ///<param name="path">The page's path used for registration.</param>
        public void RemovePage(String path)
        {
            // The histories are purged first, so no stack keeps a path that Pages no longer holds.
            removeFromStack(ForwardHistory, path);
            removeFromStack(PageHistory, path);
            Pages.Remove(path);
        }

        ///<summary>
        ///An indicator, which states whether the requested page is pinned.
        ///</summary>
        ///<param name="path">The page's path used for registration.</param>
        ///<returns>True if the page is pinned, false if it is not.</returns>
        public Boolean IsPinned(String path)
        {
            return GetPage(path).IsPinned;
        }

        ///<summary>
        ///Gets a specific type from the pages registered in the Navigator instance.
        ///</summary>
        ///<typeparam name="TPage">The page type to return</typeparam>
        ///<param name="path">The page's path used for registration.</param>
        ///<returns>The typed page instance if found, throws if not.</returns>
        public TPage GetPage<TPage>(String path)
        {
            // Casting through Object lets any TPage compile. A wrong type throws
            // InvalidCastException at runtime.
            return (TPage)(Object)Pages[path];
        }

        ///<summary>
        ///Gets a page from the pages registered in the Navigator instance.
        ///</summary>
        ///<param name="path">The page's path used for registration.</param>
        ///<returns>The page instance if found, throws if not.</returns>
        public IPage GetPage(string path)
        {
            return GetPage<IPage>(path);
        }

        ///<summary>
        ///This indexer returns a registered page based in its index, the index is the order in which it was registered.
        ///</summary>
        ///<param name="index">The index of the page.</param>
        ///<returns>The found page, throws if not.</returns>
        public IPage this[Int32 index]
        {
            get
            {
                // ElementAt walks the pages in registration order.
                return Pages.ElementAt(index).Value;
            }
        }

        ///<summary>
        ///<para>
        ///This indexer returns a registered page based on its path.
        ///</para>
        ///<para>
        ///The path when used to register the page.
        ///</para>
        ///</summary>
        ///<param name="path">The path of the page to return.</param>
        ///<returns>The page if found, throws if not.</returns>
        public IPage this[string path]
        {
            get
            {
                return Pages[path];
            }
        }

        ///<summary>
        ///<para>
        ///Gets a typed instance of the ITransitor used to transition between pages, or null if it has not been set.
        ///</para>
        ///<returns>
        ///The typed ITransitor instance, or null of it has not been set.
        ///</returns>
        ///</summary>
        ///<typeparam name="TTransitor">The type of the ITransitor you expect.</typeparam>
        public TTransitor GetTransitor<TTransitor>()
        {
            // A null Transitor gives default(TTransitor) instead of throwing. A wrong type throws
            // InvalidCastException.
            if (Transitor != null)
                return (TTransitor)(Object)Transitor;
            else
                return default(TTransitor);
        }

        #endregion

        #region Constructors

        ///<summary>
        ///Constructs a new instance of the Navigator type.
        ///</summary>
        public Navigator()
            : base()
        {

        }

        ///<summary>
        ///Constructs a new instance of the Navigator class with the provided ITransitor implement instance.
        ///</summary>
        ///<param name="transitor">The ITransitor instance.</param>
        public Navigator(ITransitor transitor)
            :this()
        {
            Transitor = transitor;
        }

        #endregion

        #region IDisposable

        ///<summary>
        ///Removes the page and navigation stack collections in an attempt to clear memory.
        ///</summary>
        public void Dispose()
        {
            PageHistory.Clear();
            ForwardHistory.Clear();
            Pages.Clear();

            // Transitor and CurrentIndex are kept. The lazy getters recreate empty collections
            // later, so the instance stays usable but holds no pages or history.
            PageHistory = null;
            ForwardHistory = null;
            Pages = null;
        }

        #endregion

        #region IEnumerable<IPage> Members

        ///<summary>
        ///Enumerates all the registered pages in this instance of the Navigator using the IPage interface type.
        ///</summary>
        public IEnumerator<IPage> GetEnumerator()
        {
            foreach (KeyValuePair<String, IPage> kvp in Pages)
            {
                yield return kvp.Value;
            }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
