using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class FileLoader
{
    public FileLoader()
    {

    }

    /// <summary>
    /// Loads the specified text file.
    /// </summary>
    /// <returns>Returns the file's lines upon success, null in case of failure.</returns>
    public static List<string> Load(string fileName)
    {
        // Handle any problems that might arise when reading the text
        try
        {
            string line;
            // Create a new StreamReader, tell it which file to read and what encoding the file
            // was saved as
            StreamReader theReader = new StreamReader(fileName, System.Text.Encoding.Default);
            List<string> linesList = new List<string>();

            // Immediately clean up the reader after this block of code is done.
            using (theReader)
            {
                // While there's lines left in the text file, do this:
                do
                {
                    line = theReader.ReadLine();

                    if (line != null)
                        linesList.Add(line);

                } while (line != null);
                // Done reading, close the reader and return the lines
                theReader.Close();

                return linesList;
            }
        }

        // If anything broke in the try block, log the error and return null
        catch (System.Exception e)
        {
            System.Console.WriteLine("{0}\n", e.Message);

            return null;
        }
    }

    /// <summary>
    /// Unlike the path overload, empty lines are dropped, and lines starting with "//" too when
    /// ignoreComments is true.
    /// </summary>
    public static List<string> Load(TextAsset file, bool ignoreComments)
    {
        // Handle any problems that might arise when reading the text
        try
        {
            string line;
            StringReader theReader = new StringReader(file.text);
            List<string> linesList = new List<string>();

            // Immediately clean up the reader after this block of code is done.
            using (theReader)
            {
                // While there's lines left in the text file, do this:
                do
                {
                    line = theReader.ReadLine();

                    // Skip empty lines, and comment lines if required
                    if (line != null)
                    {
                        if (string.IsNullOrEmpty(line)
                            || (ignoreComments && line.Length >= 2 && line[0] == '/' && line[1] == '/'))
                        {
                            // continue jumps to the while test, which is safe because line is
                            // non-null here.
                            continue;
                        }

                        linesList.Add(line);
                    }

                } while (line != null);
                // Done reading, close the reader and return the lines
                theReader.Close();

                return linesList;
            }
        }

        // If anything broke in the try block, log the error and return null
        catch (System.Exception e)
        {
            System.Console.WriteLine("{0}\n", e.Message);

            return null;
        }
    }
}
