/*
 * Saves and loads puzzle problems as sectioned text files, and runs the file, folder and message
 * dialogs around that work. Every save goes through saveFile, which writes a header line and then,
 * for each requested SaveType, its name, its body from the matching write method and EoFMark,
 * followed by a final End line. ReadFileFromDisk walks the same layout, dispatching on each
 * section name to a read method that consumes that section's body. Reading fills ProblemType,
 * Characters, Collections and the grid held by CA.displaySoln, so a section that depends on
 * another must come after it in the file. Files chosen in the dialogs update ProblemType.FileName
 * and ProblemType.Path, which later saves reuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xaml;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Forms;
using System.IO;

namespace Sudoku
{
    public class InOutUtilities
    {
        /// <summary>
        /// This is the closing line written after every section body. Readers stop at a line
        /// exactly equal to it, so the text must never appear as data inside a section.
        /// </summary>
        string EoFMark = "/*End of this section";

        public bool SaveAllAs()
        {
            bool success = false;
            // Characters comes before FixedCells because the fixed-cell reader turns stored
            // indices back into characters through Characters.Chars. Geometry comes before Cells
            // so the grid exists before cells are created on it, and Cells comes before Shapes,
            // whose entries list cell tags.
            SaveType[] sectionList = { SaveType.Characters,
                                       SaveType.Geometry,
                                       SaveType.Cells, 
                                       SaveType.Shapes,
                                       SaveType.FixedCells,
                                       SaveType.Graphics};

            StreamWriter sW = showSaveDialog(ProblemType.Path, "");

            // A cancelled dialog returns null, which leaves success false and writes nothing.
            if (sW != null) success = saveFile(sW, sectionList);

            return success;
        }
        public bool SaveTemplate()
        {
            bool success = false;

            // This is the same layout as SaveAllAs but without FixedCells, so the file holds the
            // grid, characters, cells, shapes and lines and no given values.
            SaveType[] sectionList = { SaveType.Geometry,
                                       SaveType.Characters,
                                       SaveType.Cells, 
                                       SaveType.Shapes,
                                       SaveType.Graphics};

            StreamWriter sW = showSaveDialog(ProblemType.Path, "");

            if (sW != null) success = saveFile(sW, sectionList);

            return success;
        }
        public bool SaveCreatedProblem(string path, string file, SaveDialog saveDialog)
        {
            bool success = false;
            StreamWriter sW = null;
            SaveType[] sectionList = { SaveType.Characters,
                                       SaveType.Geometry,
                                       SaveType.Cells, 
                                       SaveType.Shapes,
                                       SaveType.FixedCells,
                                       SaveType.Graphics};

            // FirstSave asks for a name through the dialog, starting from path and file.
            // SubsequentSaves writes straight to path + file + ".txt" with no dialog and
            // overwrites any file of that name. Any other SaveDialog value leaves sW null, so the
            // method returns false.
            if (saveDialog == SaveDialog.FirstSave)
            {
                sW = showSaveDialog(path, file);
            }
            else if (saveDialog == SaveDialog.SubsequentSaves)
                sW = new System.IO.StreamWriter(path + file + ".txt");

            if (sW != null) success = saveFile(sW, sectionList);

            return success;
        }
         public bool SaveAll()
        {
            bool success;
            SaveType[] sectionList = { SaveType.Characters,
                                       SaveType.Geometry,
                                       SaveType.Cells, 
                                       SaveType.Shapes,
                                       SaveType.FixedCells,
                                       SaveType.Graphics};

            // ProblemType.Path keeps its trailing backslash (see saveFilenameAndPath), so plain
            // concatenation gives a full file name. The current problem file is overwritten
            // without asking.
            string path = ProblemType.Path + ProblemType.FileName;
            StreamWriter sW = new StreamWriter(path);
            success = saveFile(sW, sectionList);

            return success;
        }

        private StreamWriter showSaveDialog(string path,string file)
        {
            StreamWriter sW = null;
            System.IO.Stream linesFile = null;

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            if (path != "")
                saveFileDialog1.InitialDirectory = path;

            if (file != "")
                saveFileDialog1.FileName = file;

            saveFileDialog1.Filter = "txt files (*.txt)|*.txt";
            saveFileDialog1.Title = String.Format("Name of Output File (Input file was {0}", ProblemType.FileName);

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Choosing a file here also makes it the current problem file, so a later SaveAll
                // writes to it. The returned writer wraps the opened stream, and saveFile closes
                // it.
                if ((linesFile = saveFileDialog1.OpenFile()) != null)
                {
                    saveFilenameAndPath(saveFileDialog1.FileName);
                    sW = new StreamWriter(linesFile);
                }
            }

            return sW;
        }
        public void AddLineToTextFile(String fileName,String textToAdd) 
        {
            // The true argument opens the file in append mode, creating it if it does not exist.
            // No newline is added, so callers must include their own.
            StreamWriter sW = new StreamWriter(fileName,true);
            sW.Write(textToAdd);
            sW.Flush();
            sW.Close();
        }
        /// <summary>
        /// The first line is a timestamp header that ReadFileFromDisk skips without parsing. Each
        /// section is written as its enum name, its body, then EoFMark. The closing "End" line
        /// parses as SaveType.End and stops the reader. The result is true once the file is written
        /// and closed.
        /// </summary>
        private bool saveFile(StreamWriter sW, SaveType[] sectionsToSave)
        {
            bool success = false;
            sW.WriteLine("Save problem at {0} ", DateTime.Now.ToString());
            foreach (SaveType sT in sectionsToSave)
            {
                sW.WriteLine(sT.ToString());
                switch (sT)
                {
                    case SaveType.Geometry:
                        writeGeometryInfo(sW);
                        break;
                    case SaveType.Cells:
                        writeCellInfo(sW);
                        break;
                    case SaveType.Characters:
                        writeCharacterInfo(sW);
                        break;
                    case SaveType.Graphics:
                        writeGraphicsInfo(sW);
                        break;
                    case SaveType.Inequalities:
                        writeInequalitiesInfo(sW);
                        break;
                    case SaveType.Shapes:
                        writeShapeInfo(sW);
                        break;
                    case SaveType.FixedCells:
                        writeFixedCellInfo(sW);
                        break;
                    default:
                        break;
                }
                sW.WriteLine(EoFMark);
            }
            sW.WriteLine("End");
            sW.Close();
            success = true;
            return success;
        }
        /// <summary>
        /// Returns an empty array if cancelled. The opened stream is used only to confirm access and
        /// is then closed, and the folder of the first selected file becomes ProblemType.Path.
        /// </summary>
        public String[] GetListOfFilesFromSingleFolder()
        {
            String[] allFileNamesAndPaths = new string[0];
            System.IO.Stream linesFile = null;

            OpenFileDialog openDialog = new OpenFileDialog();

            openDialog.InitialDirectory = ProblemType.Path;
            openDialog.Title = "Select required files";
            openDialog.Filter = "txt files (*.txt)|*.txt";
            openDialog.Multiselect = true;

            if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    if ((linesFile = openDialog.OpenFile()) != null)
                    {
                        saveFilenameAndPath(openDialog.FileName);
                        // FileNames holds every selected file with its full path, while FileName,
                        // which sets ProblemType, refers only to the first selection.
                        allFileNamesAndPaths = openDialog.FileNames;
                    }
                }
                finally { if (linesFile != null) linesFile.Close(); }
            }
            return allFileNamesAndPaths;
        }

        public bool GetFileFromLibrary()
        {
            bool success = false;

            System.IO.Stream linesFile = null;

            OpenFileDialog openDialog = new OpenFileDialog();

            openDialog.InitialDirectory = ProblemType.Path;
            openDialog.Title = "Read in a new Problem";
            openDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";

            if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if ((linesFile = openDialog.OpenFile()) != null)
                {
                    // The stream only confirms that the file can be opened; ReadFileFromDisk
                    // reopens it by name after ProblemType has been pointed at it.
                    linesFile.Close();
                    saveFilenameAndPath(openDialog.FileName);
                    success = ReadFileFromDisk(openDialog.FileName);
                }
            }
            return success;
        }
        private void saveFilenameAndPath(string fileAndPath)
        {
            // Remove folder elements from fileandpath
            int parsePoint = fileAndPath.LastIndexOf("\\") + 1;
            // For example, "dir\\sub\\x.txt" gives parsePoint 8, FileName "x.txt" and Path
            // "dir\\sub\\" with its trailing backslash. With no backslash, LastIndexOf returns -1,
            // so parsePoint is 0, FileName is the whole string and Path is empty.
            ProblemType.FileName = fileAndPath.Substring(parsePoint);
            ProblemType.Path = fileAndPath.Substring(0, parsePoint);
        }

        public StreamWriter GetOrCreateProblemListFile()
        {
            string path;
            int parsePoint;

            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.Description = "Identify folder for Problem List";
            folderDialog.RootFolder = System.Environment.SpecialFolder.Personal;

            // Because Path ends in a backslash, the first cut drops only that trailing separator
            // and the next two cuts drop one folder each: "A\\B\\C\\D\\" becomes "A\\B\\C\\D",
            // then "A\\B\\C", then "A\\B". Path needs at least three backslashes, otherwise
            // LastIndexOf returns -1 and Substring throws.
            path = ProblemType.Path;

            // Cut back off file_name to solutions
            parsePoint = path.LastIndexOf("\\");
            path = path.Substring(0, parsePoint);
            // Cut back off 9X9 to Sudoku
            parsePoint = path.LastIndexOf("\\");
            path = path.Substring(0, parsePoint);
            // Cut back off Sudoku to Problems
            parsePoint = path.LastIndexOf("\\");
            path = path.Substring(0, parsePoint);

            folderDialog.SelectedPath =  path;

            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                path = folderDialog.SelectedPath;
                // File.AppendText creates ProblemList.txt if it is missing and appends to it
                // otherwise. The caller owns the returned writer and must close it, and null means
                // the folder dialog was cancelled.
                StreamWriter sW = System.IO.File.AppendText(path + "\\ProblemList.txt");
                return sW;
            }
            else return null;
        }
        public bool ReadFileFromDisk(string nameAndPath) 
        {
            bool success = false;

            using (System.IO.FileStream fs = System.IO.File.OpenRead(nameAndPath))
            {
                using (System.IO.StreamReader sR = new System.IO.StreamReader(fs))
                {
                    // The timestamp header written by saveFile is read and discarded without being
                    // parsed.
                    string str = sR.ReadLine();
                    success = true;

                    SaveType sectionType;
                    do
                    {
                    // Each section begins with a line holding a SaveType name, as saveFile writes
                    // it. Enum.Parse throws on any other text, and the loop runs until it reads
                    // the End line.
                    sectionType = (SaveType) Enum.Parse(typeof(SaveType), sR.ReadLine());

                    switch (sectionType)
                    {
                        case SaveType.Geometry :
                            readGeometryInfo(sR);
                            break;
                        case SaveType.Cells :
                            readCellInfo(sR);
                            break;
                        case SaveType.Characters :
                            readCharacterInfo(sR);
                            break;
                        case SaveType.Graphics:
                            readGraphicsInfo(sR);
                            break;
                        case SaveType.Inequalities:
                            readInequalitiesInfo(sR);
                            break;
                        case SaveType.Shapes :
                            readShapeInfo(sR);
                            break;
                        case SaveType.FixedCells:
                            readFixedCellInfo(sR);
                            break;
                        case SaveType.End:
                            break;
                    }
                    } while (sectionType != SaveType.End);
                    // The display is redrawn once, after every section has been loaded.
                    DisplaySoln ds = CA.displaySoln;
                    ds.Display();
                }
            }
            return success;
        }

        // method to write blank Grid info

        private bool writeGeometryInfo(StreamWriter sW)
        {
            bool success = true;
            sW.WriteLine(ProblemType.NumRows);
            sW.WriteLine(ProblemType.NumCols);
            return success;
        }
        private bool readGeometryInfo(StreamReader sR)
        {
            bool success = true;
            // Rows are read before columns, matching writeGeometryInfo. The EoFMark check consumes
            // the section's closing line; a mismatch only turns the result false, and the grid is
            // still created.
            ProblemType.NumRows = Int32.Parse(sR.ReadLine());
            ProblemType.NumCols = Int32.Parse(sR.ReadLine());

            if (sR.ReadLine() != EoFMark) success = false;

            CA.displaySoln.CreateXYGrid(ProblemType.NumRows,ProblemType.NumCols);
            return success;
        }

        private bool writeCellInfo(StreamWriter sW)
        {
            bool success = true;
            DisplaySoln ds = CA.displaySoln;

            foreach (object c in ds.SolnGrid.Children)
            {
                // Comparing GetType with typeof matches only children whose exact type is Grid.
                // Each such Grid's Tag is the cell tag that readCellInfo later unpacks.
                if (c.GetType() == typeof(System.Windows.Controls.Grid))
                {
                    Grid k = (Grid)c;
                    sW.WriteLine(k.Tag.ToString());
                }
            }
            return success;
        }
        private bool readCellInfo(StreamReader sR)
        {
            bool success = true;
            DisplaySoln ds = CA.displaySoln;
              
            string ss;

            do
            {
                ss = sR.ReadLine();
                if (ss != EoFMark)
                {
                    int i, j;
                    // UnpackCellTag turns each tag line back into the row and column indices that
                    // CreateNewGridCell needs.
                    Shared.UnpackCellTag(ss, out i, out j);
                    ds.CreateNewGridCell(i, j);
                }
            } while (ss != EoFMark);

            ds.CreateCellClassForEachGridCell(); // Creates Cell Class for Existing Cells
            return success; 
        }
        private bool writeCharacterInfo(StreamWriter sW)
        {
            bool success = true;

            // The count is written first, then one "value , char" line per character, which the
            // reader splits at the first comma.
            sW.WriteLine(Characters.NumChars);
            for (int c = 0; c < Characters.NumChars; c++)
            {
                sW.WriteLine("{0} , {1}", Characters.Values[c], Characters.Chars[c]);
            }
            return success;
        }
        private bool readCharacterInfo(StreamReader sR)
        {
            bool success = true;

            string ss = sR.ReadLine();
            // If the first line is already EoFMark, no characters were saved and Characters is
            // left unchanged.
            if (ss != EoFMark)
            {
                int numChars = int.Parse(ss);
                int[] charValues = new int[numChars];
                string[] charChars = new string[numChars];
                for (int c = 0; c < numChars; c++)
                { 
                    ss = sR.ReadLine();
                    // The line is split at its first comma, so "12 , C" gives value 12 and
                    // character "C", and anything after that comma becomes the character.
                    int s = ss.IndexOf(",");
                    charValues[c] = int.Parse(ss.Substring(0, s).Trim());
                    charChars[c] = ss.Substring(s + 1).Trim();
                }
                // Both arrays replace the Characters data only after every line has parsed, so a
                // bad number throws before either array is changed.
                Characters.Values = charValues;
                Characters.Chars = charChars;

                if (sR.ReadLine() != EoFMark) success = false;
            }
            return success; 
        }

        private bool writeGraphicsInfo(StreamWriter sW)
        {
            bool success = true;

            // Each entry of Collections.Lines is written verbatim on its own line, and
            // readGraphicsInfo reads them back the same way.
            foreach (string s in Collections.Lines)
            {
                sW.WriteLine(s);
            }

            return success;
        }
        private bool readGraphicsInfo(StreamReader sR)
        {
            bool success = true;
            // Lines from the file replace the current list rather than adding to it, and the
            // drawing is then erased and redrawn from the new list.
            Collections.Lines.Clear();
            string ss;
            do
            {
                ss = sR.ReadLine();
                if (ss != EoFMark)
                {
                    Collections.Lines.Add(ss);
                }
            } while (ss != EoFMark);

            DisplaySoln ds = CA.displaySoln;
            ds.EraseAllLines();
            ds.RedrawAllLines();

            return success;
        }

        private bool writeInequalitiesInfo(StreamWriter sW)
        {
            bool success = true;

            return success; 
        }
        private bool readInequalitiesInfo(StreamReader sR)
        {
            bool success = true;

            return success; 
        }

        private bool writeShapeInfo(StreamWriter sW)
        {
            bool success = true;

            foreach (Shape s in Collections.Shapes.Values)
            {
                // Shapes of type Created and Super are left out of the file. Every other shape is
                // written as number, type name, label, sum, size and then its cell tags, one per
                // line.
                if (s.Type != ShapeType.Created && s.Type != ShapeType.Super)
                {
                    sW.WriteLine(s.Num.ToString());
                    sW.WriteLine(s.Type);
                    sW.WriteLine(s.Label);
                    sW.WriteLine(s.Sum.ToString());
                    sW.WriteLine(s.Size.ToString());
                    foreach (String t in s.CellTags)
                    {
                        sW.WriteLine(t);
                    }

                }
            }

            return success;
        }
        private bool readShapeInfo(StreamReader sR)
        {
            bool success = true;
            // Existing shapes are cleared first, so the shapes from the file replace them.
            Clear.Shapes();

            string ss;
            do
            {
                ss = sR.ReadLine();
                if (ss != EoFMark)
                {
                    string label;
                    // The stored number is parsed but not passed on; AddANewShape receives only
                    // the type, label, sum and cell tags.
                    int num = int.Parse(ss);
                    int sum,
                        len;
                    ShapeType shapeType = (ShapeType) Enum.Parse(typeof(ShapeType), sR.ReadLine());
   
                    label = sR.ReadLine();
                    sum = int.Parse(sR.ReadLine());
                    // Size is taken as the count of cell-tag lines that follow, so it must equal
                    // the number of tags written for that shape.
                    len = int.Parse(sR.ReadLine());

                    String[] cellTags = new String[len];
                    for (int i = 0; i < len; i++)
                    {
                        cellTags[i] = sR.ReadLine();
                    }
                    NewShapeCalcs.AddANewShape(shapeType, label, sum, cellTags);
                }
            } while (ss != EoFMark);
 
            return success;
        }

        private bool writeFixedCellInfo(StreamWriter sW)
        {
            bool success = true;

            foreach (String s in Collections.InitialChars.Keys)
            {
                sW.WriteLine("{0} , {1}", s, Collections.InitialChars[s]); 
                            // {0} is a co-ordinate string; {1} is the character's index in Characters.Chars

            }
            return success;
        }
        private bool readFixedCellInfo(StreamReader sR)
        {
            // We call up a 'fake' of InitialValuesForm and use that to load fixedCells
            InitialValuesForm ivF = new InitialValuesForm();
            DisplaySoln ds = CA.displaySoln;
            // Passes null to CallingRoutine so that no window is registered with displaySoln while
            // the fixed cells are loaded.
            ds.CallingRoutine(null);

            bool success = true;

            // InitialChars is emptied before the stored entries are passed to the form one by one.
            Collections.InitialChars.Clear();

            string ss;
            do
            {
                ss = sR.ReadLine();
                if (ss != EoFMark)
                {
                    // We call InitialValuesForm to load fixedCells
                    int s = ss.IndexOf(",");
                    string cos = ss.Substring(0, s).Trim();
                    // The stored index is mapped back to its character through Characters.Chars,
                    // so the Characters section must already be loaded: a line "tag , 3" passes
                    // Characters.Chars[3] for that tag.
                    int charValue = int.Parse(ss.Substring(s + 1).Trim());
                    ivF.AddCharacter(cos, Characters.Chars[charValue]);
                }
            } while (ss != EoFMark);

            // CloseInitialChars is called once, after every entry has been added to the form.
            ivF.CloseInitialChars();

            // We rely on calling 'display'

            return success;
        }
        private void errorRoutine(Exception e)
        {
            // The exception is only written to the console and is not rethrown.
            Console.WriteLine("The process failed: {0}", e.ToString());
        }

        public void Display_And_Pause(params string[] paramlist)
        {
            // Each argument is followed by ", ", so ("a","b") shows "a, b, Press OK to continue",
            // and with no arguments only the prompt appears.
            string s = "";
            int i, numOfElements = paramlist.Length;

            if (numOfElements != 0)
            {
                for (i = 0; i < numOfElements; i++)
                    s += paramlist[i] + ", ";
            }
            // The grid is redrawn before the modal box so that its current state stays visible
            // while execution waits.
            CA.displaySoln.Display();

            System.Windows.MessageBox.Show(s + "Press OK to continue");
        }
        public bool DebugTestPrint(string message)
        {
            // Overwrites a fixed text file with the message and the current time; any exception is
            // caught and reported as false.
            try
            {
                System.IO.StreamWriter sW = new System.IO.StreamWriter("C:\\Users\\Player\\Desktop\\Testprint.txt");
                sW.WriteLine(message + String.Format(" at {0}", DateTime.Now));
                sW.Close();
                return true;
            }
            catch { return false; }
        }
        public void SaveWithDetails(string path, string name, string L, string D, string date, int counter)
        {
            // Each empty argument falls back to a computed default, and non-empty arguments are
            // used as given.
            if (path == "") path = ProblemType.Path;
            if (name == "") name = ProblemType.FileName;

            if (L == "")
            {
                // highestLevel becomes the largest index from 2 to 4 whose AlgCount is non-zero,
                // or 1 if none is. For example, a count of 3 at index 2 and 1 at index 4 gives 4.
                int highestLevel = 1;

                if (ProblemType.AlgCount[2] > 0) highestLevel = 2;
                if (ProblemType.AlgCount[3] > 0) highestLevel = 3;
                if (ProblemType.AlgCount[4] > 0) highestLevel = 4;

                // L pairs getLevel of the problem name with that highest level, giving for example
                // "L(2,3)".
                L = String.Format("L({0},{1})", getLevel(name), highestLevel);
            }

            // D lists AlgCount[0] through AlgCount[5], so AlgCount needs at least six entries.
            if (D == "")
                D = String.Format("D({0},{1},{2},{3},{4},{5})",
                    ProblemType.AlgCount[0],
                    ProblemType.AlgCount[1],
                    ProblemType.AlgCount[2],
                    ProblemType.AlgCount[3],
                    ProblemType.AlgCount[4],
                    ProblemType.AlgCount[5]);

            // The timestamp format avoids colons, which Windows does not allow in file names.
            if (date == "") date = string.Format("{0:yyyy-MM-dd HHmmss}", DateTime.Now);

            // The parts are joined with spaces into one name, such as name + " L(2,3) D(...) " +
            // timestamp. SaveCreatedProblem adds ".txt" itself only on subsequent saves.
            string file = name + " " + L + " " + D + " " + date;

            // A counter of 0 shows a save dialog; any other value writes straight to the file
            // without asking.
            if (counter == 0)
                SaveCreatedProblem(path, file, SaveDialog.FirstSave);
            else
                SaveCreatedProblem(path, file, SaveDialog.SubsequentSaves);

        }
        /// <summary>
        /// Only the four names in the first group give level 1; every other name, listed or not,
        /// gives 2. A non-standard character set adds 1, so the result is always 1, 2 or 3.
        /// </summary>
        int getLevel(string fileName)
        {
            int level = 0;
            switch (fileName)
            {
                case "3D 3X3 Cube":
                case "Fishnet":
                case "Sudoku 9X9":
                case "Sudoku 9X9X":
                    level = 1;
                    break;
                case "3D 4X4 Cube":
                case "4X4 Cube":
                case "Backslash":
                case "Diamond":
                case "Film":
                case "Jigsaw":
                case "People":
                case "Samurai":
                case "Toroid H":
                case "Toroid V":
                    level = 2;
                    break;
                default:
                    level = 2;
                    break;
            }
            if (!Characters.StandardCharacterSet) level++;
            return level;
        }
    }
}
