/*
 * Data model for one row of the credit table: an integer id, a description, and created and
 * updated timestamps. The constructors cover new records stamped with the current time and rows
 * read back with all four values.
 */
using System;

namespace WebAppWebApi.Models
{
    /// <summary>
    /// Credit is a class that defines credit model properties.
    /// </summary>
    public class Credit
    {
        public Credit()
        {

        }

        /// <summary>
        /// Both dates come from one DateTime.Now reading, so they start out equal.
        /// </summary>
        public Credit(string description)
        {
            Description = description;
            DateCreated = DateTime.Now;
            DateUpdated = DateCreated;
        }

        public Credit(int id, string description)
        {
            Id = id;
            Description = description;
            DateUpdated = DateCreated;
        }

        public Credit(int id, string description, DateTime created, DateTime updated)
        {
            Id = id;
            Description = description;
            DateCreated = created;
            DateUpdated = updated;
        }

        public int Id { get; set; }
        public string Description { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateUpdated { get; set; }
    }
}
