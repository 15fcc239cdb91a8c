// Stand-in for the OneClick portal's user directory (outside: the portal's database): the
// registered clients, the logins of each firm (members, and identities acting as one of their
// profiles) and the stored alternate credentials, read from a small JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Servers
{
    public partial class OneClickData
    {
        /// <summary>Lifetime of access tokens in seconds, unless a user has its own.</summary>
        public int TokenLifetime { get; set; } = 3600;

        public List<OneClickClientEntry> Clients { get; set; } = new List<OneClickClientEntry>();

        public List<OneClickUser> Users { get; set; } = new List<OneClickUser>();

        public List<OneClickSecretEntry> AlternateCredentials { get; set; } = new List<OneClickSecretEntry>();

        public static OneClickData Load(string file)
        {
            return JsonConvert.DeserializeObject<OneClickData>(File.ReadAllText(file));
        }

        /// <summary>A member id: a member login or one of an identity's profiles.</summary>
        internal bool IsMember(Guid id)
        {
            return Users.Any(u => (u.Profiles.Count == 0 && u.Id == id) || u.Profiles.Any(p => p.Id == id));
        }

        internal bool IsIdentity(Guid id)
        {
            return Users.Any(u => u.Profiles.Count > 0 && u.Id == id);
        }
    }

    /// <summary>A client application with its secret and the grant types it may use.</summary>
    public partial class OneClickClientEntry
    {
        public string Id { get; set; }

        public string Secret { get; set; }

        public List<string> Grants { get; set; } = new List<string>();
    }

    /// <summary>
    /// A login of a firm (Url). Without profiles it is a member (Id = member guid, Name, Type);
    /// with profiles it is an identity (Id = identity guid) that acts as one of its profiles.
    /// </summary>
    public partial class OneClickUser
    {
        public string Url { get; set; }

        public string ClientNumber { get; set; } = "";

        public string UserName { get; set; }

        public string Password { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        /// <summary>May sign in with its id alone (password "null").</summary>
        public bool PasswordLess { get; set; }

        /// <summary>Own access-token lifetime in seconds, or null for the default.</summary>
        public int? TokenLifetime { get; set; }

        public List<OneClickProfile> Profiles { get; set; } = new List<OneClickProfile>();
    }

    public partial class OneClickProfile
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }
    }

    /// <summary>An alternate credential: route "members" or "useridentities", the user's id, the system (client name).</summary>
    public partial class OneClickSecretEntry
    {
        public string Route { get; set; }

        public Guid Id { get; set; }

        public string System { get; set; }

        public string Value { get; set; }

        public DateTime ExpiresOn { get; set; } = DateTime.MaxValue;
    }
}
