/*
 * Static helpers used across the solver: tests of cells against shapes, small integer routines,
 * and the string formats that name cells, shapes and lines. Cell tags have the form R<row>C<col>,
 * and line identifiers join style, direction and tag with "|"; the cell and line Create methods
 * have Unpack counterparts that must stay in agreement. Shape tests look Cells and Shapes up in
 * Collections and treat -1 in Cell.ShapeNums as an empty slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Sudoku 
{
    public static class Shared
    {
        public static bool IsCellInShape(string tag, Shape s)
        {
            foreach (string st in s.CellTags)
            {
                if (tag == st) return true;
            }

            return false;
        }

        /// <summary>
        /// True when some Sudoku shape holds every cell of s: the first cell's Sudoku shapes are
        /// the candidates and each later cell drops those it is not in. An empty s gives false.
        /// </summary>
        public static bool IsInSudokuShape(Shape s)
        {
            bool isfirst = true;
            SortedList containers = new SortedList();
            int nContainers = 0;

            foreach (string tag in s.CellTags)
            {
                Cell cell = (Cell)Collections.Cells[tag];

                // First cell must be within a sudoku shape
                if (isfirst)
                {
                    foreach (int shapenum in cell.ShapeNums)
                    {
                        if (shapenum == -1) continue;   // no shape for this index

                        Shape sSh = (Shape)Collections.Shapes[shapenum];

                        if (sSh.Type == ShapeType.Sudoku)
                        {
                            containers.Add(sSh.Num, sSh);
                            nContainers++;
                        }
                    }
                    isfirst = false;
                }
                else
                {
                    // successive cells should be within the shapes identified by previous cells.
                    Queue q = new Queue();
                    // Shapes to drop are queued and removed after the loop, since containers
                    // cannot change while its Values are enumerated.
                    foreach (Shape sSh in containers.Values)
                    {
                        if (!Shared.IsCellInShape(tag, sSh))
                        {
                            q.Enqueue(sSh);
                        }
                    }

                    while (q.Count > 0)
                    {
                        Shape shape = (Shape)q.Dequeue();
                        containers.Remove(shape.Num);
                    }
                }

                if (containers.Count == 0) break;  // all shapes removed so stop trying.
            }
            
            return (containers.Count > 0);  // >0 because operation successful.
        }
        /// <summary>
        /// An empty shape counts as solved.
        /// </summary>
        public static bool IsShapeSolved(Shape s)
        {
            foreach (string cellTag in s.CellTags)
            {
                Cell cell = (Cell)Collections.Cells[cellTag];

                if (!cell.Solved) return false;
            }

            return true;
        }
        /// <summary>
        /// Marks every shape number found on any cell of s, s itself included, so overlap must be
        /// longer than the largest shape number; returns true when another shape shares a cell.
        /// </summary>
        public static bool FindOverlap(Shape s, bool[] overlap)
        {
            bool otherShapeFound = false;

            for (int i = 0; i <= overlap.Length - 1; i++) overlap[i] = false;

            foreach (string cellTag in s.CellTags)
            {
                Cell cell = (Cell)Collections.Cells[cellTag];

                foreach (int ShapeNum in cell.ShapeNums)
                {
                    if (ShapeNum == -1) continue; // no shape
                    
                    overlap[ShapeNum] = true;
                    if (ShapeNum != s.Num) otherShapeFound = true;
                }
            }

            return otherShapeFound;
        }
        /// <summary>
        /// The result takes the sign of m: Mod(-7, 3) gives -1 + 3 = 2, Mod(-6, 3) gives 0, and
        /// Mod(7, -3) gives 1 - 3 = -2.
        /// </summary>
        public static int Mod(int n, int m)
        {
            int Ans = 0;

            if (n == 0 || n > 0 == m > 0) Ans = (n % m);
            else Ans = (n % m == 0) ? 0 : n % m + m;

            return Ans;
        }
        /// <summary>
        /// Empty text gives 0; text that int.Parse rejects shows a message and gives -1.
        /// </summary>
        public static int TextToInt(string text)
        {
            int ans = -1;

            if (text == "") return 0;
            try
            {
                ans = int.Parse(text);
            }
            catch
            {
                MessageBox.Show("Format error");
            }

            return ans;
        }
        /// <summary>
        /// Totals number entries of Characters.Values starting at index first; number 0 gives 0.
        /// </summary>
        public static int SumValues(int first, int number)
        {
            int sum = 0;

            for (int n = first; n < first + number; n++)
            {
                sum += Characters.Values[n];
            }

            return sum;
        }
        /// <summary>
        /// Sum of an arithmetic series: first 1, number 9, increment 1 gives last 9 and (1 + 9) * 9
        /// / 2 = 45.
        /// </summary>
        public static int SumAP(int first, int number, int increment)
        {
            int last = first + (number - 1) * increment;

            return (first + last) * number / 2;
        }
        public static String CreateCellTag(int r, int c)
        {
            return "R" + r.ToString() + "C" + c.ToString();
        }
        /// <summary>
        /// The row is the text between R and C, the column the rest: for R12C7, RIdx is 1 and CIdx
        /// 4, so the row is Substring(1, 2) = 12 and the column 7. Negative values such as R-1C0
        /// parse as well.
        /// </summary>
        public static void UnpackCellTag(string tag, out int r, out int c)
        {
            int RIdx = tag.IndexOf("R") + 1;
            int CIdx = tag.IndexOf("C") + 1;

            r = int.Parse(tag.Substring(RIdx, CIdx - RIdx -1));
            c = int.Parse(tag.Substring(CIdx));
        }
        private static string delim = "|";
        /// <summary>
        /// The tags are sorted so one cell set gives one identifier in any order; type, label, sum
        /// and count are included too, as in Killer|A|10|2|R0C0|R0C1|.
        /// </summary>
        public static String CreateShapeIdentifier(ShapeType Type, string Label, int Sum, string[] Tags)
        {
            // We want the identifier of the line that is not dependent upon the order of the tags so order them first
            string Id;
            
            string[] sortedTexts = new string[Tags.Count<string>()];
            Tags.CopyTo(sortedTexts, 0);
            Array.Sort(sortedTexts);

            //file content
            Id = Type.ToString() + delim + Label + delim + Sum.ToString() + delim;
            Id = Id + Tags.Count<string>().ToString() + delim;

            for (int i = 0; i < Tags.Count<string>(); i++)
            {
                Id = Id + sortedTexts[i] + delim;
            }

            return Id;
        }
        public static string CreateLineIdentifier(StyleOfLine Type, Direction Dir, int Row, int Col)
        {
            string CellTag = CreateCellTag(Row, Col);

            return CreateLineIdentifier(Type, Dir, CellTag);
        }
        /// <summary>
        /// For example Dashed|HorizontalTop|R2C3.
        /// </summary>
        public static string CreateLineIdentifier(StyleOfLine Type, Direction Dir, string Tag)
        {
            return Type.ToString() + delim + Dir.ToString() + delim + Tag;
        }
        /// <summary>
        /// Splits at the first two "|" characters and keeps the rest as the tag; a part that does
        /// not parse leaves Type or HorV at its enum's default value.
        /// </summary>
        public static void UnpackLineIdentifier(string Id, out StyleOfLine Type, out Direction HorV, out string Tag)
        {
            int firstDelim = Id.IndexOf(delim);

            Enum.TryParse<StyleOfLine>(Id.Substring(0, firstDelim), out Type);

            Id = Id.Substring(firstDelim + 1);
            firstDelim = Id.IndexOf(delim);

            Enum.TryParse<Direction>(Id.Substring(0, firstDelim), out HorV);

            Tag = Id.Substring(firstDelim + 1);
        }
        public static string TopLeftCellInShape(Shape s)
        {
            string[] Tags = s.CellTags;

            return TopLeftCellInSet(Tags);
        }
        /// <summary>
        /// The lowest row wins, then the lowest column within it: R2C5, R1C7 and R1C3 give R1C3.
        /// tags must not be empty.
        /// </summary>
        public static string TopLeftCellInSet(string[] tags)
        {
            string TopLeft = tags[0];
            int curMinR = 1000000;
            int curMinC = 1000000;

            foreach (string tag in tags)
            {
                int r, c;
                UnpackCellTag(tag, out r, out c);

                if (r < curMinR) { curMinR = r; curMinC = c; }
                else if (r == curMinR && c < curMinC) curMinC = c;
            }

            return CreateCellTag(curMinR, curMinC);
        }
        /// <summary>
        /// Index of the first of the first NumChars entries of Characters.Chars equal to character,
        /// or -1.
        /// </summary>
        public static int IndexOfCharacter(string character)
        {
            int index = -1;

            if (Characters.Chars.Contains(character))
            {
                for (int i = 0; i < Characters.NumChars; i++)
                {
                    if (character == Characters.Chars[i])
                    {
                        index = i;
                        break;
                    }
                }
            }

            return index;
        }
        /// <summary>
        /// Index of the first of the first NumChars entries of Characters.Values equal to value, or
        /// -1.
        /// </summary>
        public static int IndexOfValue(int value)
        {
            int index = -1;

            if (Characters.Values.Contains(value))
            {
                for (int i = 0; i < Characters.NumChars; i++)
                {
                    if (value == Characters.Values[i])
                    {
                        index = i;
                        break;
                    }
                }
            }

            return index;
        }

        public  static void NotYetProgrammed()
        {
            MessageBox.Show("This option will be added later");
        }
    }
}
