/*
 * Equality comparer that treats tags as equal when their Value strings match, whatever their Id.
 * GetHashCode hashes Value, so a null Value or tag throws.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Helpers
{
    public class ContentTagComparer : IEqualityComparer<ContentTag>
    {
        public bool Equals(ContentTag tag1, ContentTag tag2)
        {
            if (tag1.Value == tag2.Value)
            {
                return true;
            }

            return false;
        }

        public int GetHashCode(ContentTag tag)
        {
            return tag.Value.GetHashCode();
        }
    }
}
