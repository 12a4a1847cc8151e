/*
 * Holds one element's name, calculation unit id, description and content type, together with an
 * in-memory content stream and optional metadata. Metadata is set at construction or later through
 * InitMetadata.
 */
using System.IO;

namespace Platform
{
    public class PlatformElement
    {
        private string _unitId;

        private string _name;
        private string _description;
        private string _contentType;
        /// <summary>
        /// Created with each instance and exposed only through the read-only ContentStream, so
        /// callers write into this stream rather than replace it. It starts empty.
        /// </summary>
        private MemoryStream _stream = new MemoryStream();

        private Metadata _data;
        public PlatformElement()
        { }

        public PlatformElement(string n, string u, string d, string c)
        {
            this.Name = n;
            this.CalculationUnitId = u;
            this.Description = d;
            this.ContentType = c;
        }

        /// <summary>
        /// Runs the four-argument constructor first, then attaches md through InitMetadata.
        /// </summary>
        public PlatformElement(string n, string u, string d, string c, Metadata md) : this(n, u, d, c)
        {
            this.InitMetadata(md);
        }

        public string CalculationUnitId
        {
            get { return _unitId; }
            set { _unitId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }        

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }       

        public string ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }        

        public MemoryStream ContentStream
        {
            get { return _stream; }
        }


        /// <summary>
        /// The setter is private, so after construction InitMetadata is the only way to change it.
        /// It stays null until set.
        /// </summary>
        public Metadata Metadata
        {
            get { return _data; }
            private set { _data = value; }
        }

        public void InitMetadata(Metadata data)
        {
            this.Metadata = data;
        }
    }
}
