/*
 * Collects, for each type name, the tag names allowed as keys and as non-keys. Every name is
 * upper-cased on the way in, so lookups compare in one case. Add creates the entry for a new type
 * and otherwise merges into its existing sets.
 */
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
    class ScripterDataTemplateAllowedTags
    {
        readonly ICollection<string> _keys;
        readonly ICollection<string> _nonKeys;

        public ScripterDataTemplateAllowedTags(ICollection<string> keys, ICollection<string> nonKeys)
        {
            _keys = keys;
            _nonKeys = nonKeys;
        }

        public ICollection<string> Keys => _keys;

        public ICollection<string> NonKeys => _nonKeys;
    }

    class ScripterDataTemplate : Dictionary<string, ScripterDataTemplateAllowedTags>
    {

        public void Add(string type, ICollection<string> keys, ICollection<string> nonKeys )
        {
            type = type.ToUpper();
            ScripterDataTemplateAllowedTags item;
            if (!this.TryGetValue( type, out item ) ) {
                item = new ScripterDataTemplateAllowedTags(new HashSet<string>(), new HashSet<string>() );
                this[ type ] = item;
            }
            // The sets drop repeats, so adding "wall" and later "WALL" for one type stores a
            // single WALL key.
            foreach( var key in keys ) {
                item.Keys.Add( key.ToUpper() );
            }
            foreach( var nonKey in nonKeys ) {
                item.NonKeys.Add( nonKey.ToUpper() );
            }
        }
    }

}
