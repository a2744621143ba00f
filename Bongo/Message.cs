/*
 * Holds the data for one list entry; every property, including the date and image file names, is a
 * string.
 */
namespace Bongo
{
    public class Message
    {

        public Message()
        {
        }
        public string Title { get; set; }
        public string Body { get; set; }
        public string Glyph { get; set; }
        public string Image { get; set; }
        public string Author { get; set; }
        public string DT { get; set; }
	}
}
