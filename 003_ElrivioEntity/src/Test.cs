/*
 * Minimal data record holding an integer id and a name, with no behaviour of its own.
 */
namespace Elrivio.Entity
{
    public class Test
    {
        public int id { get; set; }
        public string name { get; set; }
    }
}
