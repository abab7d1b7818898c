using System.ComponentModel;
using System.Collections.Specialized;

namespace TORTALIX.General
{
    /// <summary>
    /// This version of the tree supports events so that WPF controls can bind to the contents of the tree
    /// and the tree will redraw automatically
    /// </summary>
    public class ObservableTree<T> : Tree<T>, INotifyPropertyChanged
    {
        /// <summary>
        /// The base constructor calls the overridden CreateChildNodes, so even the root gets an
        /// observable child list.
        /// </summary>
        public ObservableTree() :
            base()
        {
        }

        public ObservableTree(T Value)
            : base(Value)
        {

        }

        /// <summary>
        /// Create the same tree item used by our object
        /// </summary>
        protected override Tree<T> CreateNewChild(T Value)
        {
            // Keeps every added child observable, so binding works at every depth.
            return new ObservableTree<T>(Value);
        }

        /// <summary>
        /// Different type of child node list for this observable item over the non-observable one
        /// </summary>
        protected override ChildNodes<T> CreateChildNodes()
        {
            return new ObservableChildNodes<T>(this);
        }

        #region Property Changed Event Handling

        /// <summary>
        /// Notify the listeners that a property has changed via the code
        /// </summary>
        protected override void NotifyPropertyChanged(string PropertyName)
        {
            // Runs for the Value setter and for every change to Children.
            OnPropertyChanged(new PropertyChangedEventArgs(PropertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The handler is tested and invoked as two separate reads of the field, so a handler
            // removed on another thread in between can cause a null call.
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        #endregion Property Changed Event Handling

        #region Inner Class ObservableChildNodes
        /// <summary>
        /// version of the inner base class that generates a notification that the collection has changed
        /// </summary>
        public class ObservableChildNodes<T> : ChildNodes<T>,
            INotifyCollectionChanged
        {
            public ObservableChildNodes(Tree<T> Parent)
                : base(Parent)
            {
            }

            protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
            {
                // Called by the base collection after every insert, replace, remove or clear, so
                // bound views can update.
                if (CollectionChanged != null)
                {
                    CollectionChanged(this, e);
                }
            }

            public event NotifyCollectionChangedEventHandler CollectionChanged;
        }
        #endregion
    }
}
