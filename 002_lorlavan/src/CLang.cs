using lorlavan.src;

namespace lorlavan
{
    /// <summary>
    /// Menu and panel texts by number: key "langN" of the strings table.
    /// </summary>
    public static class CLang
    {
        public static string GetString(int id)
        {
            return CStrResources.GetString("lang" + id);
        }
    }
}
