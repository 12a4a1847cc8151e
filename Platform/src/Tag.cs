/*
 * Holds a tag's name and whether it is in use; the named constructor marks the tag used unless
 * told otherwise.
 */
#region Usings

using System;

#endregion

namespace Platform
{
    public class Tag
    {
        public bool IsUsed { get; set; }

        public string TagName { get; set; }

        public Tag()
        {
        }

        public Tag( String tagName, bool isUsed = true )
        {
            TagName = tagName;
            IsUsed = isUsed;
        }
    }
}
