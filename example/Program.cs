using System;

namespace calvabex.net35
{
    static class Program
    {
        // Example [folder [image.png query value ...]]: picks a folder starting at the first
        // argument, then writes the pairs into the image and shows its metadata (WPF, so Windows).
        [STAThread]
        static void Main(string[] args)
        {
            axCD.NewFolderBrowserDialog(null, (args.Length > 0) ? args[0] : null,
                out string folder, out bool resultOK, "Pick a folder", false,
                new Guid("5f1c2a7e-3b9d-4c61-8e0a-2d7b9f4e6a13"));
            Console.WriteLine(resultOK ? folder : "cancelled");

            if (args.Length > 1)
            {
                string[] pairs = new string[args.Length - 2];
                Array.Copy(args, 2, pairs, 0, pairs.Length);
                axImageMetaDataHelper.SetMetaData(args[1], pairs);
                axImageMetaDataHelper.ShowMetaData(args[1]);
            }
        }
    }
}
