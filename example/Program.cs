/*
 * Command-line example that takes one categories XML path, loads it with icon names resolved
 * against that file's own folder, prints the domain name and hidden flag, then prints the category
 * tree depth-first. Main builds the resolver and loader and passes the loaded tree to the
 * recursive Print, which indents each category and lists its parameters.
 */
using System;
using System.IO;
using Connectivity.Library.Common.ContentCenter.Objects;

namespace ContentCenterExample
{
    /// <summary>
    /// Loads a categories XML file and prints its tree
    /// </summary>
    class Program
    {
        /// <summary>
        /// Resolves an icon's name to the file of that name in one folder
        /// </summary>
        private class FolderPathResolver : IPathResolver
        {
            public FolderPathResolver(string folder)
            {
                m_folder = folder;
            }

            public string ResolvePath(string filename)
            {
                // Path.Combine joins the folder and name, so folder /data and name pump.png give
                // /data/pump.png, while a rooted filename replaces the folder entirely.
                return Path.Combine(m_folder, filename);
            }

            private string m_folder;
        }

        static int Main(string[] args)
        {
            // Exactly one argument is required, and anything else prints usage and exits with code
            // 1.
            if (args.Length != 1)
            {
                Console.WriteLine("usage: mono Example.exe CATEGORIES.xml");
                return 1;
            }

            string domainName;
            bool isHidden;
            // GetFullPath makes a relative argument absolute first, so GetDirectoryName yields a
            // usable folder even for a bare name like cats.xml.
            IPathResolver iconPathResolver = new FolderPathResolver(Path.GetDirectoryName(Path.GetFullPath(args[0])));
            Categories cats = new CategoriesLoader(new StreamReader(args[0]), false, iconPathResolver).Load(out domainName, out isHidden);
            // A null tree is reported as unreadable input with exit code 1, and success returns 0.
            if (cats == null)
            {
                Console.WriteLine("{0} could not be read as a categories document", args[0]);
                return 1;
            }

            Console.WriteLine("Domain: {0} (hidden: {1})", domainName, isHidden);
            Print(cats);
            return 0;
        }

        static void Print(Categories cats)
        {
            // Print is also called with each category's SubCategories, and this guard returns when
            // that value is null.
            if (cats == null)
                return;

            foreach (Category cat in cats)
            {
                // Two spaces per CategoryPath entry, so a path of 3 entries gives 6 spaces.
                string indent = new string(' ', 2 * cat.CategoryPath.Length);
                // Falls back to the internal name when no en-US display name comes back.
                Console.WriteLine("{0}{1} ({2})", indent, cat.GetDisplayName("en-US") ?? cat.InternalName.ToString(),
                                  cat.Icon != null ? "icon" : "no icon");

                if (cat.Parameters != null)
                {
                    foreach (CategoryParameter param in cat.Parameters)
                        Console.WriteLine("{0}  - {1}: {2}, {3}", indent, param.GetDisplayName("en-US") ?? param.InternalName.ToString(),
                                          param.Type, param.Units);
                }

                // Recursing after the parameters prints each subtree directly below its parent.
                Print(cat.SubCategories);
            }
        }
    }
}
