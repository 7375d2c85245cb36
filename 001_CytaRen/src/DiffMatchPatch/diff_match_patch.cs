extern alias DiffMatchPatchPackage;
using System.Collections.Generic;
using System.Linq;

namespace DiffMatchPatch
{
    /// <summary>
    /// Hands diff_main on to the DiffMatchPatch package and returns this project's own Diff objects.
    /// </summary>
    public class diff_match_patch
    {
        public List<Diff> diff_main(string text1, string text2)
        {
            return new DiffMatchPatchPackage::DiffMatchPatch.diff_match_patch().diff_main(text1, text2)
                .Select(d => new Diff((Operation)(int)d.operation, d.text)).ToList();
        }
    }
}
