/*
 * Removes a PersonalGroupingDoc folder the way an album removal does: its children are moved
 * before it, then it leaves its parent, so the children take its place.
 */
using System.Linq;
using Ixrerio.Data.ProjDoc;
using Xunit;

namespace Ixrerio.Tests
{
    public class SharedProjectAlbumTests
    {
        [Fact]
        public void RemovingAFolderKeepsItsSubfoldersBesideIt()
        {
            // As PhotoAlbumManager.RemoveCustomAlbum does: each child folder is moved in front of the removed folder,
            // which then leaves its parent.
            var root = new PersonalGroupingDoc { Desc = "" };
            root.Add(new PersonalGroupingDoc { Desc = "Roof" });
            root.Add(new PersonalGroupingDoc { Desc = "Yard" });
            PersonalGroupingDoc roof = root[0];
            roof.Add(new PersonalGroupingDoc { Desc = "North" });
            roof.Add(new PersonalGroupingDoc { Desc = "South" });

            // ToList snapshots the children first, because MoveBefore changes roof's children
            // while the loop runs.
            foreach (var child in roof.Cast<PersonalGroupingDoc>().ToList())
            {
                child.MoveBefore(roof);
            }
            root.Remove(roof);

            Assert.Equal(new[] { "North", "South", "Yard" }, root.Cast<PersonalGroupingDoc>().Select(g => g.Desc).ToArray());
            // South now hangs directly under the root, so its FullPath no longer includes Roof.
            Assert.Equal("South", root[1].FullPath);
        }
    }
}
