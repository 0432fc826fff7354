namespace belberia
{
    public static partial class LocalMachine
    {
        private static char[] separatorSemicolon = { ';' };

        /// <summary>
        /// Builds a hook from "alias;filepath[;PN1,PN2,...[;packagePath]]". An empty or missing
        /// restriction gives null (no allow list); a missing package path gives null.
        /// </summary>
        public static AutoselectHook CreateAutoselectHook(string str)
        {
            string[] arr = str.Split(separatorSemicolon, 4);
            AutoselectHook hook = new AutoselectHook();
            hook.alias = arr[0];
            hook.filepath = (arr.Length > 1) ? arr[1] : null;
            hook.restrictionType = (arr.Length > 2 && arr[2].Length != 0) ? arr[2] : null;
            hook.kryptoPath = (arr.Length > 3) ? arr[3] : null;
            return hook;
        }
    }
}
