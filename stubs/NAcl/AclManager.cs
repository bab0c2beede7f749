// Small working replacement of the NAcl ACL library: only AclManager.IsAllowed, which the project
// calls, and the Allow/Deny rules it answers from.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NAcl
{
    public static class AclManager
    {
        private class Rule
        {
            public string Resource, Verb, Role;
            public bool Allow;
        }

        private static readonly List<Rule> rules = new List<Rule>();

        /// <summary>Allows the verb on the resource and below it, to the role (null: anyone).</summary>
        public static void Allow(string resource, string verb, string role)
        {
            lock (rules) rules.Add(new Rule { Resource = resource, Verb = verb, Role = role, Allow = true });
        }

        /// <summary>Denies the verb on the resource and below it, to the role (null: anyone).</summary>
        public static void Deny(string resource, string verb, string role)
        {
            lock (rules) rules.Add(new Rule { Resource = resource, Verb = verb, Role = role, Allow = false });
        }

        /// <summary>
        /// A rule on "/A" covers "/A/B"; a deny wins over an allow; nothing allowed means false.
        /// </summary>
        public static bool IsAllowed(string resource, string verb, string[] roles)
        {
            lock (rules)
            {
                var matching = rules.Where(r => Covers(r.Resource, resource) && r.Verb == verb && (r.Role == null || roles.Contains(r.Role))).ToList();
                return matching.Any(r => r.Allow) && !matching.Any(r => !r.Allow);
            }
        }

        private static bool Covers(string ruleResource, string resource)
        {
            return resource == ruleResource || resource.StartsWith(ruleResource.TrimEnd('/') + "/", StringComparison.Ordinal);
        }
    }
}
