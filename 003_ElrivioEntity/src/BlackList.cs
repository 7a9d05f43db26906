/*
 * Holds a process name and a description per row, with the integer ID marked as the key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
   public class BlackList
    {
        [Key]
       public int ID { get; set; }
       public string ProcessName { get; set; }
       public string Describe { get; set; }

    }
}
