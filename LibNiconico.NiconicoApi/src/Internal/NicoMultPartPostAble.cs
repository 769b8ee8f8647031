/*
 * Builds a multipart form body for a post.
 */
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Internal
{
    public abstract class NicoMultPartPostAble : NicoPostAble
    {
        public NicoMultPartPostAble()
        {
            FormData = new MultiPartFormData();
            // The header's boundary is taken from this FormData, so it matches the body's part
            // separators.
            ContentType = "multipart/form-data;boundary=" + FormData.Boundary;
        }

        internal MultiPartFormData FormData
        {
            get;
            private set;
        }
        
    }
}
