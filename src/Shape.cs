#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace Sudoku
{
 public class Shape
 {
  /// <summary>
  /// Shape numbers are never reused within a problem; only ResetShapeCount brings the counter back
  /// to -1, so the first shape gets 0.
  /// </summary>
  private static int maxShapeNo = -1;  // maximum shape number created
  private static int numActiveShapes = 0;

  private int num;
  private ShapeType type;
  private string label;
  private int sum;
  private int size;
  private string[] cellTags;
  private string identifier;
  private Int32[,] partitions;
  private int nActivePartition;
  private bool noRepeatSolns;
  private int nPartition = 0;

  // I don't know why this is needed but without it, a complaint was issued about use in problemLoad
  public Shape() { }

  /// <summary>
  /// Returns the new shape number; Sudoku and Killer shapes forbid repeated characters, while Super
  /// and Created shapes allow them.
  /// </summary>
  public int Add(ShapeType Type, string Label, int Sum, string[] CellTags)
  {
   // increment shape count and record shape number
   num = ++maxShapeNo;
   numActiveShapes++;

   type = Type;
   label = Label;
   sum = Sum;

   // get the number of cells in the cage
   size = CellTags.Count();

   // create an empty string array to receive the CellTags
   cellTags = new string[size];

   // copy the CellTags into the shape's own array
   // note that compiler queries the extension method Array.CopyTo
   CellTags.CopyTo(cellTags, 0);

   // define the unique identifier
   identifier = Shared.CreateShapeIdentifier(type, label, sum, cellTags);

   // set the No Repeat Solutions flag for this type of shape
   switch (type)
   {
    case ShapeType.Sudoku: // cannot have repetition in vertical, horizontal and subgrid shapes
    case ShapeType.Killer: // cannot have repetition in vertical, horizontal and subgrid shapes
     noRepeatSolns = true;
     break;
    case ShapeType.Super:
    case ShapeType.Created:
     noRepeatSolns = false;
     break;
   }
   return num;
  }

  public static void ResetShapeCount()
  {
   numActiveShapes = 0;
   maxShapeNo = -1;
  }

  public static int MaxShapeNo
  {
   get { return maxShapeNo; }
  }

  public int Num
  {
   get { return num; }
  }

  public ShapeType Type
  {
   get { return type; }
  }

  public string Label
  {
   get { return label; }
  }

  public int Sum
  {
   get { return sum; }
  }

  public int Size
  {
   get { return size; }
  }

  public string Identifier
  {
   get { return identifier; }
  }

  public string[] CellTags
  {
   get { return cellTags; }
  }

  public bool NoRepeatSolns
  {
   get { return noRepeatSolns; }
   set { noRepeatSolns = value; }
  }

  /// <summary>
  /// Fills the partition table only when FindPartitions reports at least one; otherwise Partitions
  /// keeps its earlier value.
  /// </summary>
  public void Partition()
  {
   PartitionRoutines partition = new PartitionRoutines();
   nPartition = partition.FindPartitions(size, sum);
   if (nPartition != 0)
   {
    nActivePartition = nPartition;
    // One row per partition and one column per cell of the shape.
    partitions = new Int32[nPartition, size];
    partition.GetPartitions(partitions);
   }
  }

  public int NPartition
  {
   get { return nPartition; }
  }

  public Int32[,] Partitions
  {
   get { return partitions; }
   set { partitions = value; }
  }

  public int NActivePartition
  {
   get { return nActivePartition; }
   set { nActivePartition = value; }
  }
 }
}
