/*
 * Wraps a tag as a DependencyObject so its id, text, checked state and source ContentTag can be
 * bound. A model can be built from plain text with no source, or from an existing ContentTag.
 */
using System;
using System.Windows;

using ZalviRa.Elements.Hydrogen.Domain;

namespace Dashboard.Models
{
    public class TagModel : DependencyObject
    {
        /// <summary>
        /// Id is registered with no default metadata, so it reads as 0 until it is set.
        /// </summary>
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("Id", typeof(int), typeof(TagModel));
        public int Id { get { return (int)GetValue(IdProperty); } set { SetValue(IdProperty, value); } }

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(String), typeof(TagModel));
        public String Value { get { return (String)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(Boolean), typeof(TagModel));
        public bool IsChecked { get { return (bool)GetValue(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }

        public static readonly DependencyProperty TagReferenceProperty = DependencyProperty.Register("TagReference", typeof(ContentTag), typeof(TagModel));
        public ContentTag TagReference { get { return (ContentTag)GetValue(TagReferenceProperty); } set { SetValue(TagReferenceProperty, value); } }

        /// <summary>
        /// A tag built from text alone has no ContentTag reference, and its Id stays at 0.
        /// </summary>
        public TagModel(String tag)
        {
            Value = tag;
            IsChecked = false;
            TagReference = null;
        }

        /// <summary>
        /// Copies the Id and Value from the ContentTag and keeps a reference to the tag itself. A
        /// null tag throws when Id is read.
        /// </summary>
        public TagModel(ContentTag tag)
        {
            Id = tag.Id;
            Value = tag.Value;
            TagReference = tag;
            // New tags always start unchecked, whichever constructor is used.
            IsChecked = false;
        }
    }
}
