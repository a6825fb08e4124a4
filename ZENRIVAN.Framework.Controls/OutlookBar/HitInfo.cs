/*
 * Classifies a point against an outlook bar's layout and records whether it falls on a bar, a
 * scroll button or an item of the active bar, or on nothing. The constructor tests in fixed
 * priority: bars first, then the up and down scroll buttons, then the active bar's items. The
 * first match stores its kind and reference and returns. Compare then decides whether two results
 * refer to the same bar or item.
 */
namespace ZENRIVAN.Framework.Controls.OutlookBar
{
    #region using
	using System;
	using System.Drawing;
    #endregion

    public class HitInfo
    {
        private Bar m_HittedBar = null;
        private Item m_HittedItem = null;
        /// <summary>
        /// Starts as None, so a point outside every tested region reports None with both references
        /// left null.
        /// </summary>
        private HittedObject m_HittedObject = HittedObject.None;
        
        public HitInfo
            (Point hitPoint, OutlookBar outlookBar)
        {
            Bar ActiveBar = outlookBar.ActiveBar;

            // Testing Bars
            for (int i = 0; i < outlookBar.Bars.Count; i++)
            {
                Bar bar = outlookBar.Bars[i];

                // Bars are tested before items, so a point inside both a bar's BarRect and an
                // item's bounds counts as the bar.
                if (bar.BarRect.Contains(hitPoint))
                {
                    m_HittedObject = HittedObject.Bar;
                    m_HittedBar = bar;
                    return;
                }
            }

            // Test Up Scroll Button
            if (outlookBar.IsUpScrollBtnVisible)
            {
                // A button's rectangle is only tested while it is visible, so a hidden button
                // never captures a point.
                if (outlookBar.UpScrollBtnRect.Contains(hitPoint))
                {
                    m_HittedObject = HittedObject.UpScrollButton;
                    return;
                }
            }

            // Test Down Scroll Button
            if (outlookBar.IsDownScrollBtnVisible)
            {
                if (outlookBar.DownScrollBtnRect.Contains(hitPoint))
                {
                    m_HittedObject = HittedObject.DownScrollButton;
                    return;
                }
            }

            // Test Items
            if (ActiveBar != null)
            {
                // Starting at FirstVisibleIndex skips items scrolled out above, even if their
                // stale bounds would still contain the point.
                for (int i = ActiveBar.FirstVisibleIndex; i < ActiveBar.Items.Count; i++ )
                {
                    Item item = ActiveBar.Items[i];

                    if ( item.Bounds.Contains(hitPoint) )
                    {
                        // The point must also lie inside the active bar's client rectangle, so
                        // part of an item outside that area does not count.
                        if (ActiveBar.BarClientRect.Contains(hitPoint))
                        {
                            m_HittedObject = HittedObject.Item;
                            m_HittedItem = item;
                            return;
                        }
                    }
                }
            }
        }

        public bool Compare(HitInfo hitInfo)
        {
            if (hitInfo == null) return false;

            if (hitInfo.HittedObject == m_HittedObject)
            {
                // Only Bar and Item kinds can match, so two None or two scroll-button results with
                // equal kinds still return false.
                if (hitInfo.HittedObject == HittedObject.Bar && m_HittedBar != null && hitInfo.HittedBar != null)
                {
                    if (object.ReferenceEquals(hitInfo.HittedBar, m_HittedBar) == true)
                    {
                        return true;
                    }
                }
                else if (hitInfo.HittedObject == HittedObject.Item && m_HittedItem != null && hitInfo.HittedItem != null)
                {
                    if (object.ReferenceEquals(hitInfo.HittedItem, m_HittedItem) == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        public HittedObject HittedObject
        {
            get { return m_HittedObject; }
        }
        
        public Bar HittedBar
        {
            get { return m_HittedBar; }
        }
        
        public Item HittedItem
        {
            get { return m_HittedItem; }
        }
    }
}
