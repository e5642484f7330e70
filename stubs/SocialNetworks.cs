// Stand-in for the phone's share sheet (not rebuilt): a share prints its title and link.
using System;

public static class SocialNetworks {
    public static void ShareURL(string title, string url) {
        Console.WriteLine("share: " + title + " " + url);
    }
}
