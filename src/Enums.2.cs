namespace Sudoku
{
    public enum Algorithm
    {
        ReturnSolutions,
        ReturnEliminations
    }

    /// <summary>
    /// Order matters: the SortedList fields in ModifyParms iterate in this order, which is the
    /// top-to-bottom order of the Format tab rows.
    /// </summary>
    public enum BoxType
    {
        Normal,
        Solved,
        Highlighted,
        InitialValues,
        Guess,
        KillerSum
    }

    public enum Direction
    {
        Horizontal,
        HorizontalTop,
        HorizontalBottom,
        Vertical,
        VerticalLeft,
        VerticalRight
    }

    public enum DisplayMode
    {
        Working,
        Full,
        Hint,
        NoHint
    }

    public enum HelpFileLocation
    {
        Web,
        Local
    }

    public enum InitialiseMode
    {
        FirstProblem,
        RepeatProblem,
        FirstInSeries,
        ContinueSeries
    }

    public enum SaveDialog
    {
        FirstSave,
        SubsequentSaves
    }

    public enum SaveType
    {
        Geometry,
        Cells,
        Characters,
        Graphics,
        Inequalities,
        Shapes,
        FixedCells,
        End
    }

    public enum ShapeType
    {
        Sudoku,
        Killer,
        Super,
        Created
    }

    public enum ShowSolution
    {
        Show,
        DontShow
    }

    public enum SolveMode
    {
        Full,
        AfterGuess,
        AfterStepwiseSetup
    }

    public enum StyleOfLine
    {
        Solid,
        Dashed,
        Dotted,
        None
    }

    /// <summary>
    /// Stored in ProblemType.SuperShapeCalc; ModifyParms can show all three but its toggle only
    /// switches Auto and AutoFor9X9.
    /// </summary>
    public enum SuperShapeCalcType
    {
        Manual,
        Auto,
        AutoFor9X9
    }

    public enum Symmetry
    {
        None,
        Horizontal,
        Vertical,
        HandV
    }
}
