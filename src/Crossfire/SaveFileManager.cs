/*
 * Keeps a ten-entry high-score table in memory and in an XML file in the working directory.
 * LoadFile reads the file through XmlSerializer and falls back to ResetToDefaultFileAndSave when
 * the file is absent. On a read error, it deletes the file, rewrites it from the in-memory table
 * and reads it again. SaveHighScore inserts a finished game's Level.mScore in descending order and
 * saves the table. ViewHighScore draws each row 30 pixels below the last, starting at y 250, with
 * the name after "Pvt " at x 550 and the score truncated to an int at x 700, so it must run inside
 * the sprite batch's Begin and End.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Crossfire
{
    /// <summary>
    /// Parallel arrays where index i holds one entry's name and score; Count is serialized with
    /// them and bounds the loops below.
    /// </summary>
    public struct SaveFileData
    {
        public string[] mPlayerName;
        public float[] mScore;
        public int Count;

        // Constructor
        public SaveFileData(int count)
        {
            mPlayerName = new string[count];
            mScore = new float[count];
            Count = count;
        }
    };

    public static class SaveFileManager
    {
        // Statics
        public static SaveFileData mData = new SaveFileData(10);
        public static object mStateobj;

        // Save File
        public static void SaveFile(SaveFileData mData)
        {
            // A relative path, so the file lands in the process's current working directory.
            string saveFilePath = Path.Combine("./", @"SaveFile.xml");                      // Go to solution directory
            // Create truncates any existing file, so a shorter XML written over a longer file
            // leaves no old trailing bytes.
            FileStream saveFileStream = File.Open(saveFilePath, FileMode.Create);     // try direct to file
            
            try
            {
                // XmlSerializer writes the struct's public fields, so both arrays and Count go
                // into the file.
                XmlSerializer xs = new XmlSerializer(typeof(SaveFileData));
                xs.Serialize(saveFileStream, mData);
            }
            catch
            {
                // On a failed write the partial file is closed and deleted, the save is repeated
                // and the result is loaded back into mData.
                saveFileStream.Close();                     // Close IO protocol
                File.Delete(saveFilePath);                  // Locate and delete SaveFile
                SaveFile(mData);                            // Recreate corrupted SaveFile
                LoadFile();                                 // RELoad recreated SaveFile
            }
            finally
            {
                saveFileStream.Close();
            }
        }

        // Retreive SaveFileData
        public static void LoadFile()
        {
            string saveFilePath = Path.Combine("./", @"SaveFile.xml");                      // Go to solution directory

            if (File.Exists(saveFilePath))
            {
                FileStream saveFileStream = File.Open(saveFilePath, FileMode.OpenOrCreate, FileAccess.Read);    // try direct to file

                try
                {
                    // Open file
                    XmlSerializer xs = new XmlSerializer(typeof(SaveFileData));
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    // The reader refuses DTDs and resolves no external references; a successful
                    // read replaces the whole mData struct, arrays included.
                    mData = (SaveFileData)xs.Deserialize(XmlReader.Create(saveFileStream, settings));
                }
                catch
                {
                    // Any read error, such as malformed XML, replaces the file with the current
                    // in-memory table and then reads it again.
                    saveFileStream.Close();                     // Close IO protocol
                    File.Delete(saveFilePath);                  // Locate and delete SaveFile
                    SaveFile(mData);                            // Recreate corrupted SaveFile
                    LoadFile();                                 // RELoad recreated SaveFile
                }
                finally
                {
                    saveFileStream.Close();
                }
            }
            else
            {
                // A missing file is seeded with the default table, which is also written to disk.
                ResetToDefaultFileAndSave();
            }
        }

        // Create SaveFileData 
        public static void ResetToDefaultFileAndSave()
        {
            // Serialize
            mData.mPlayerName[0] = "Alex"; mData.mScore[0] = 300000.0f;
            // The defaults run in descending score order, which the search in SaveHighScore relies
            // on; these writes assume mData has at least ten slots.
            mData.mPlayerName[1] = "Robin"; mData.mScore[1] = 200000.0f;
            mData.mPlayerName[2] = "Jamie"; mData.mScore[2] = 180000.0f;
            mData.mPlayerName[3] = "Casey"; mData.mScore[3] = 160000.0f;
            mData.mPlayerName[4] = "Morgan"; mData.mScore[4] = 140000.0f;
            mData.mPlayerName[5] = "Alex"; mData.mScore[5] = 100000.0f;
            mData.mPlayerName[6] = "Robin"; mData.mScore[6] = 80000.0f;
            mData.mPlayerName[7] = "Jamie"; mData.mScore[7] = 50000.0f;
            mData.mPlayerName[8] = "Casey"; mData.mScore[8] = 30000.0f;
            mData.mPlayerName[9] = "Morgan"; mData.mScore[9] = 100.0f;
            // Save
            SaveFile(mData);
        }

        // OnGameOver
        public static void SaveHighScore(string playerName)
        {
            // Get(limited) highest position
            int highestPos = -1;
            // Finds the first slot whose score is strictly lower than the new one, so a tie leaves
            // the older entry above; a score that beats none leaves highestPos at -1, and nothing
            // is saved.
            for (int i = 0; i < mData.Count; ++i)
            {
                if (Level.mScore > mData.mScore[i])
                {
                    highestPos = i;
                    break;
                }
            }

            // Check for Assignment
            if (highestPos > -1)
            {
                // Reverse array
                // Push down SaveData values to the bottom
                int i = mData.Count - 1;
                // Shifts the entries below the slot down by one and drops the last; e.g. with
                // 300000, 200000 and 180000 at the top, 190000 lands at index 2, old indexes 2 to
                // 8 move to 3 to 9, and old index 9 is lost.
                while (i > highestPos)
                {
                    // Assign Value
                    mData.mPlayerName[i] = mData.mPlayerName[i - 1];
                    mData.mScore[i] = mData.mScore[i - 1];
                    // Minus
                    --i;
                }

                mData.mPlayerName[highestPos] = playerName;
                mData.mScore[highestPos] = Level.mScore;

                // Save
                SaveFile(mData);
            }
        }

        // OnMainMenuCall
        public static void ViewHighScore()
        {
            // Prints
            for (int i = 0; i < mData.Count; ++i)
            {
                // Names
                Game1.spriteBatch.DrawString(Game1.mFontDefault, "Pvt " + mData.mPlayerName[i], new Vector2(550, 250 + (i * 30)), Color.Black);
                // Score
                Game1.spriteBatch.DrawString(Game1.mFontDefault, " " + (int)mData.mScore[i], new Vector2(700, 250 + (i * 30)), Color.Black);
            }
        }
    }
}
