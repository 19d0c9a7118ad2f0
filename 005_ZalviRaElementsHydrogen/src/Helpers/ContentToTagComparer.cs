/*
 * Equality comparer for tag links by tag value, content Guid, author MothershipId and void flag.
 * Unlike ContentToTag.Equals, it reads ContentTag.Value even on void links.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using System;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Helpers
{
    public class ContentToTagComparer : IEqualityComparer<ContentToTag>
    {
        public bool Equals(ContentToTag tag1, ContentToTag tag2)
        {
            if (tag1.ContentTag.Value != tag2.ContentTag.Value)
            {
                return false;
            }

            if (tag1.Content.Guid != tag2.Content.Guid)
            {
                return false;
            }

            if (tag1.Author.MothershipId != tag2.Author.MothershipId)
            {
                return false;
            }

            if (tag1.IsVoid != tag2.IsVoid)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses only fields that Equals compares, so equal links share a hash. Links that differ
        /// only in author or IsVoid get the same hash but stay unequal.
        /// </summary>
        public int GetHashCode(ContentToTag tag)
        {
            return tag.Content.Guid.GetHashCode() ^ tag.ContentTag.Value.GetHashCode();
        }
    }
}
