/*
 * Contract for an editor plugin: init and shutdown, a name, the load and save extensions it
 * supports, new, open, save and close of a file, and wrapping a node as a C# object.
 */
using System;
using System.Collections.Generic;
namespace Editor
{
    public interface IPlugin
    {
        void init();
        void shutdown();
        String getName();
        bool isSupportLoadFile(string filename);
        bool isSupportSaveFile(string filename);
        bool isSupportNewFile();
        Dictionary<string, string> getSupportLoadExt();
        Dictionary<string, string> getSupportSaveExt();
        void newFile();
        void openFile(string filename);
        void saveFile(string filename);
        bool isFileOpened();
        void closeFile();
        object createCSObject(object node);
    }
}
