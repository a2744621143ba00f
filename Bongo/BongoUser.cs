/*
 * Holds one user's record as settable properties covering identity, contact details, status flags,
 * registration time and a string key-value map.
 */
using System;
using System.Collections.Generic;

namespace Syterio.DAL.Bongo
{
    public class BongoUser
    {

        public BongoUser() { }

        public String Id { get; set; }
        public String AppID { get; set; }
        public String OrgRID { get; set; }
        public String Firstname { get; set; }
        public String Surname { get; set; }
        public String Email { get; set; }
        public String IDNumber { get; set; }
        public String CellNumber { get; set; }
        public String PasswordHash { get; set; }
        public Boolean Active { get; set; }
        public Boolean Blacklisted { get; set; }
        public DateTime DTRegistered { get; set; }
        /// <summary>
        /// The constructor does not initialise this map, so it stays null until a caller assigns a
        /// dictionary.
        /// </summary>
        public Dictionary<String, String> KV { get; set; }

    }
}
