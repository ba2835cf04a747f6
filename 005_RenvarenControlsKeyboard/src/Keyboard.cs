/*
 * Keeps the keyboard's layouts in a typed collection and raises each layout's redraw, single-key
 * redraw and resize requests as the collection's own events, so the host control subscribes only
 * once. Adding or inserting a layout hooks its events and hands it the current parent control,
 * while removing a layout unhooks them. Dispose unhooks and disposes every layout, then empties
 * the list.
 */
using System;
using System.Collections;

namespace Renvaren.Controls.Keyboard
{
    /// <summary>
    /// A control that can be asked to redraw itself completely. It is handed to each layout as its
    /// Parent.
    /// </summary>
    internal interface IParentControl
    {
        void ForceRefresh();
    }

    public enum SkinType
    {
        None,
        VistaStyle,
        Skin,
        Gradient,
        OnlyImage = Skin,
        Solid = None,
    }

    public class Keyboard :  CollectionBase
    {
        /// <summary>
        /// Indexes outside 0 to Count-1 throw ArgumentOutOfRangeException. The setter unhooks the
        /// old layout's events, hooks the new layout's and hands it the current parent.
        /// </summary>
        public Layout this[int index]
        {
            get
            {			    
                if (index >= 0 && index < List.Count)
                    return (Layout) List[index];
                else
                    throw new ArgumentOutOfRangeException();			
            }
            set
            {
                if (index >= 0 && index < List.Count)
                {
                    Layout oldLayout = (Layout) List[index];
                    List[index] = value;
                    DisableEventHandlers(oldLayout);
                    EnableEventHandlers(value);
                    if (m_Parent != null) value.Parent = m_Parent;
                }
                else
                    throw new ArgumentOutOfRangeException();			
            }
        }

        public Keyboard()
        {
        }

        private void EnableEventHandlers(Layout aLayout)
        {
            aLayout.RefreshRequired += new EventHandler(Layout_RefreshRequired);
            aLayout.RefreshKeyRequired += new RefreshKeyRequiredEventHandler(Layout_RefreshKeyRequired);
            aLayout.ResizeRequired += new EventHandler(Layout_ResizeRequired);
        }

        /// <summary>
        /// Unsubscribing with new delegate instances works because delegates compare equal when
        /// they share target and method.
        /// </summary>
        private void DisableEventHandlers(Layout aLayout)
        {
            aLayout.RefreshRequired -= new EventHandler(Layout_RefreshRequired);
            aLayout.RefreshKeyRequired -= new RefreshKeyRequiredEventHandler(Layout_RefreshKeyRequired);
            aLayout.ResizeRequired -= new EventHandler(Layout_ResizeRequired);
        }

        /// <summary>
        /// Clear runs only after the loop, so the indexes stay valid while each layout is unhooked
        /// and disposed.
        /// </summary>
        public virtual void Dispose()
        {
            for (int i = 0; i < Count; i++)
            {
                Layout tempLayout = this[i];
                if (tempLayout != null)
                {
                    DisableEventHandlers(tempLayout);
                    if (tempLayout != null)
                    {
                        tempLayout.Dispose();
                        tempLayout = null;
                    }
                }
            }
            Clear();
        }

        private void Layout_ResizeRequired(object sender, EventArgs e)
        {
            OnResizeRequired();
        }


        private void Layout_RefreshKeyRequired(object sender, KeyDescriptorEventArgs e)
        {
            OnRefreshKeyRequired(e);
        }

        private void Layout_RefreshRequired(object sender, EventArgs e)
        {
            OnRefreshRequired();
        }

        /// <summary>
        /// The parent is set only if one is already known, so layouts added before m_Parent is
        /// assigned keep whatever Parent they had. A null layout throws in EnableEventHandlers
        /// before anything is stored.
        /// </summary>
        public void Add(Layout aLayout)
        {
            EnableEventHandlers(aLayout);
            if (m_Parent != null) aLayout.Parent = m_Parent;
            List.Add(aLayout);
        }

        public int IndexOf(Layout aLayout)
        {
            return List.IndexOf(aLayout);
        }

        public void Insert(int index, Layout aLayout)
        {
            EnableEventHandlers(aLayout);
            if (m_Parent != null) aLayout.Parent = m_Parent;
            List.Insert(index, aLayout);
        }

        public void Remove(Layout aLayout)
        {
            DisableEventHandlers(aLayout);
            List.Remove(aLayout);
        }


        public bool Contains(Layout value)
        {
            return (List.Contains(value));
        }


        /// <summary>
        /// These checks guard entries added through the untyped IList interface that CollectionBase
        /// exposes, which bypasses the typed Add and Insert.
        /// </summary>
        protected override void OnInsert(int index, Object value)
        {
            if (!typeof(Layout).IsInstanceOfType(value))
                throw new ArgumentException("Value must be of type Layout.");
            base.OnInsert(index, value);
        }

        protected override void OnValidate(Object value)
        {
            if (!typeof(Layout).IsInstanceOfType(value))
                throw new ArgumentException("Value must be of type Group.");
            base.OnValidate(value);
        }

        /// <summary>
        /// When set, it is handed to every layout added or inserted afterwards.
        /// </summary>
        internal IParentControl m_Parent;
        internal event RefreshKeyRequiredEventHandler RefreshKeyRequired;
        protected virtual void OnRefreshKeyRequired(KeyDescriptorEventArgs anArgs)
        {
            // The Keyboard itself, not the originating layout, is passed as the sender, and the
            // key arguments are passed on unchanged.
            if (RefreshKeyRequired != null)
                RefreshKeyRequired(this, anArgs);
        }

        internal event EventHandler RefreshRequired;
        protected virtual void OnRefreshRequired()
        {
            if (RefreshRequired != null)
                RefreshRequired(this, EventArgs.Empty);
        }

        internal event EventHandler ResizeRequired;

        protected virtual void OnResizeRequired()
        {
            if (ResizeRequired != null)
                ResizeRequired(this, EventArgs.Empty);
        }
    }
}
