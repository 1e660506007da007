/*
 * Saves an uploaded spreadsheet stream to disk and reads the first worksheet of a workbook. The
 * header row and the first few data rows become a preview, with one type inferred per column.
 * Columns the caller marks as dates, but that the sheet does not hold as dates, are matched
 * against a fixed list of date patterns. The chosen pattern is written back onto the caller's
 * column entry, where GetDateTimeUsingFormat uses it to turn each value into one output form. Both
 * readers clean header names the same way so that columns can be matched by name.
 */
using ClosedXML.Excel;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Dashboard.Shared;

public static class ExcelHelper
{
    /// <summary>
    /// Patterns are tried with the invariant culture, and order matters because the first pattern
    /// that fits a whole column is kept: "03/04/2024" fits both MM/dd/yyyy and dd/MM/yyyy, so it
    /// resolves to MM/dd/yyyy (March 4).
    /// </summary>
    public static string[] DateTimeFormats =
    [
        "MM/dd/yyyy",
        "dd/MM/yyyy",
        "yyyy-MM-dd",
        "yyyyMMdd",
        "yyyy-MM-ddTHH:mm:ss",
        "yyyy-MM-ddTHH:mm:ss.fff",
        "dd MMM yyyy",
        "ddd, dd MMM yyyy HH:mm:ss 'GMT'",
        "MM/dd/yyyy hh:mm tt",
        "dd/MM/yyyy HH:mm",
        "MMMM dd, yyyy",
        "ddd, MMM dd, yyyy",
        "yyyy-MM-ddTHH:mm:ssZ",
        "yyyy-MM-dd HH:mm:ss",
        "MMM dd, yyyy h:mm:ss tt",
        "dddd, dd MMMM yyyy",
        "M/d/yyyy",
        "d/M/yyyy",
        "yyyy.MM.dd HH:mm:ss",
        "MM-dd-yyyy HH:mm",
        "yyyy/MM/dd HH:mm:ss",
        "M/d/yyyy h:mm:ss tt",
        "M/dd/yyyy h:mm:ss tt",
        "MM/d/yyyy h:mm:ss tt",
        "M/d/yyyy hh:mm:ss tt",
        "M/d/yyyy H:mm:ss",
        "M/d/yyyy HH:mm:ss",
        "MM/dd/yyyy HH:mm:ss",
        "MM/dd/yyyy hh:mm:ss tt",
        "dd/MM/yyyy hh:mm:ss tt",
        "yyyy-MM-dd hh:mm:ss tt",
        "yyyy/MM/dd hh:mm:ss tt",
        "MMM dd, yyyy HH:mm:ss",
        "dddd, dd MMMM yyyy HH:mm:ss",
        "dddd, dd MMMM yyyy hh:mm:ss tt",
    ];

    /// <summary>
    /// Copies the stream from its current position into a new file named with a fresh GUID plus the
    /// extension of FileName, creating the directory if needed, and returns the full path. Any
    /// failure surfaces as a generic Exception with a fixed message.
    /// </summary>
    public static string CreateExcelFromStream(string FileName, string DestinationDirectory, Stream stream, bool UseFileName = false)
    {
        try
        {
            if (!Directory.Exists(DestinationDirectory))
            {
                Directory.CreateDirectory(DestinationDirectory);
            }

            var FileExtension = Path.GetRandomFileName();
            var result = Path.Combine(DestinationDirectory, $"{Guid.NewGuid()}{Path.GetExtension(FileName)}");
            using (var fileStream = File.Create(result))
            {
                stream.CopyTo(fileStream);
            }

            return result;
        }
        catch
        {
            throw new Exception("Error creating an excel file from stream");
        }
    }

    /// <summary>
    /// Opens the workbook at FilePath, removes sheet protection, and builds a preview from the
    /// first worksheet: cleaned header names from row 1, the raw text of up to NumberOfPreviewRows
    /// data rows, and one inferred type per column. FileId is only the file name, such as a GUID
    /// name from CreateExcelFromStream.
    /// </summary>
    public static StreamFilePreviewDto GetExcelPreviewFromPath(string FilePath, int NumberOfPreviewRows = 5)
    {
        var model = new StreamFilePreviewDto
        {
            FileId = Path.GetFileName(FilePath),
            Header = new(),
            PreviewData = new(),
        };

        var workbook = new XLWorkbook(FilePath);
        workbook.Unprotect();
        var worksheet = workbook.Worksheets.First();
        int rowCount = worksheet.LastRowUsed().RowNumber();
        int colCount = worksheet.LastColumnUsed().ColumnNumber();

        for (int col = 1; col <= colCount; col++)
        {
            try
            {
                // Spaces in a header become underscores and every other non-word character is
                // dropped, so "Order Date (UTC)" becomes "Order_Date_UTC".
                model.Header.Add(new TableColumnsDto()
                {
                    ColumnName = Regex.Replace(worksheet.Cell(1, col).GetString().Replace(" ", "_"), "[^\\w]+", ""),
                    IncludeColumn = true
                });
            }
            catch
            {
                throw new Exception($"Excel header Cell at row {1} and column {col} must have a valid name");
            }
        }

        var previewCells = new List<List<TableColumnsDto>>();
        // Data starts on row 2, so with the default of 5 and a last used row of 40, rows 2 to 6
        // are read, while a sheet with only a header reads none.
        for (int row = 2; row <= Math.Min(NumberOfPreviewRows + 1, rowCount); row++)
        {
            var previewRow = new List<TableColumnsDto>();
            for (int col = 1; col <= colCount; col++)
            {
                var Cell = worksheet.Cell(row, col);
                previewRow.Add(new TableColumnsDto()
                {
                    ColumnName = Cell.GetString(),
                    ColumnType = GetCellType(Cell)
                });
            }

            previewCells.Add(previewRow);
        }

        for (int i = 0; i < model.Header.Count; i++)
        {
            var ColumnValues = new List<TableColumnsDto>();
            for (int j = 0; j < previewCells.Count; j++)
            {
                ColumnValues.Add(previewCells[j][i]);
            }

            // A column keeps a type only when every preview cell agrees on it. Blank-only columns
            // and mixed columns fall back to Text, and with no preview rows the group count is
            // zero, so the column is Text too.
            if (ColumnValues.GroupBy(x => x.ColumnType).Count() == 1)
            {
                var firstElement = ColumnValues[0];
                model.Header[i].ColumnType = firstElement.ColumnType == ColumnTypeEnumDto.None ? ColumnTypeEnumDto.Text : firstElement.ColumnType;
            }
            else
            {
                model.Header[i].ColumnType = ColumnTypeEnumDto.Text;
            }
        }

        // PreviewData keeps only the cell strings, row by row; the per-cell types served only the
        // inference above.
        model.PreviewData = previewCells.Select(x => x.Select(y => y.ColumnName).ToList()).ToList();
        return model;
    }

    /// <summary>
    /// Sets DateTimeFormat on entries of Columns that are marked Date and included but whose cells
    /// the sheet does not hold as dates, and throws when no listed pattern parses them. Columns
    /// must list the sheet's columns in sheet order, because an entry's index in Columns is used as
    /// its sheet column index.
    /// </summary>
    public static void CheckColumnConvertedFromStringToDate(
        IXLWorksheet sheet,
        List<TableColumnsDto> Columns)
    {
        var model = new StreamFilePreviewDto
        {
            Header = new(),
            PreviewData = new(),
        };

        int rowCount = sheet.LastRowUsed().RowNumber();
        int colCount = sheet.LastColumnUsed().ColumnNumber();

        for (int col = 1; col <= colCount; col++)
        {
            try
            {
                var columnName = Regex.Replace(sheet.Cell(1, col).GetString().Replace(" ", "_"), "[^\\w]+", "");
                // Each sheet header must match a Columns entry by name; a missing entry fails
                // inside the try and is reported with the invalid header message.
                model.Header.Add(new TableColumnsDto()
                {
                    ColumnName = columnName,
                    IncludeColumn = Columns.Find(x => x.ColumnName.Equals(columnName)).IncludeColumn
                });
            }
            catch
            {
                throw new Exception($"Excel header Cell at row {1} and column {col} must have a valid name");
            }
        }

        var previewCells = new List<List<TableColumnsDto>>();
        // Type inference here always uses rows 2 to 6, the same window as the preview's default.
        for (int row = 2; row <= Math.Min(6, rowCount); row++)
        {
            var previewRow = new List<TableColumnsDto>();
            for (int col = 1; col <= colCount; col++)
            {
                var Cell = sheet.Cell(row, col);
                previewRow.Add(new TableColumnsDto()
                {
                    ColumnName = Cell.GetString(),
                    ColumnType = GetCellType(Cell)
                });
            }

            previewCells.Add(previewRow);
        }

        for (int i = 0; i < model.Header.Count; i++)
        {
            var ColumnValues = new List<TableColumnsDto>();
            for (int j = 0; j < previewCells.Count; j++)
            {
                ColumnValues.Add(previewCells[j][i]);
            }

            if (ColumnValues.GroupBy(x => x.ColumnType).Count() == 1)
            {
                var firstElement = ColumnValues[0];
                model.Header[i].ColumnType = firstElement.ColumnType == ColumnTypeEnumDto.None ? ColumnTypeEnumDto.Text : firstElement.ColumnType;
            }
            else
            {
                model.Header[i].ColumnType = ColumnTypeEnumDto.Text;
            }
        }

        // Only included columns the caller wants as dates, and that the sheet does not already
        // type as Date, need a parse pattern; if there are none the method returns without
        // changes.
        var DateColumns = Columns.Where(x => x.ColumnType == ColumnTypeEnumDto.Date && x.IncludeColumn && model.Header.Any(y => y.ColumnName.Equals(x.ColumnName) && y.ColumnType != ColumnTypeEnumDto.Date)) ?? [];

        if (!DateColumns.Any())
        {
            return;
        }

        Dictionary<TableColumnsDto, IEnumerable<string>> DateTimeFormatsFound = new();

        foreach (var Column in DateColumns)
        {
            var colIndex = Columns.IndexOf(Column);
            var previewColumns = previewCells.Select(x => x[colIndex]);

            // A pattern qualifies when it exactly parses every non-empty preview value. Empty
            // cells are skipped, so a column that is blank in rows 2 to 6 accepts every pattern at
            // this stage.
            var validDateTimeFileds = DateTimeFormats?.Where(format => previewColumns.Where(x => !string.IsNullOrEmpty(x.ColumnName)).All(x =>
                DateTime.TryParseExact(x.ColumnName, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate))) ?? [];

            if (!validDateTimeFileds.Any())
            {
                throw new Exception($"{Column.ColumnName} must have a valid date format");
            }

            DateTimeFormatsFound.Add(Column, validDateTimeFileds);
        }

        List<List<TableColumnsDto>> cells_tmp_sliced = [];
        // These are the sheet column indexes of the date candidates, in dictionary order. Each
        // data row below is cut down to just these cells, with ClosedXML counting columns from 1.
        var DateCountIndex = DateTimeFormatsFound.Select(x => Columns.IndexOf(x.Key));

        // This second pass reads every data row, not just the preview, so a value like 13/04/2024
        // further down rules out MM/dd/yyyy.
        for (int row = 2; row <= rowCount; row++)
        {
            var previewRow = new List<TableColumnsDto>();

            foreach (var colIndex in DateCountIndex)
            {
                var Cell = sheet.Cell(row, colIndex + 1);
                previewRow.Add(new TableColumnsDto()
                {
                    ColumnName = Cell.GetString(),
                    ColumnType = GetCellType(Cell)
                });
            }

            cells_tmp_sliced.Add(previewRow);
        }

        foreach (var candidate in DateTimeFormatsFound)
        {
            // A candidate's position among the dictionary keys matches its position inside each
            // cut-down row, because both come from enumerating the same dictionary.
            var colIndex = DateTimeFormatsFound.Select(x => x.Key).ToList().IndexOf(candidate.Key);
            var previewColumns = cells_tmp_sliced.Select(x => x[colIndex]);

            var validDateTimeFileds = DateTimeFormats?.Where(format => previewColumns.Where(x => !string.IsNullOrEmpty(x.ColumnName)).All(x =>
                DateTime.TryParseExact(x.ColumnName, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate))) ?? [];

            if (!validDateTimeFileds.Any())
            {
                throw new Exception($"{candidate.Key.ColumnName} must have only one valid date format");
            }

            var EnumColumn = Columns.Find(x => x.ColumnName.Equals(candidate.Key.ColumnName));
            // The first surviving pattern in DateTimeFormats order is stored on the caller's
            // entry, so the Columns list passed in is changed.
            EnumColumn.DateTimeFormat = validDateTimeFileds.First();
        }
    }

    /// <summary>
    /// Returns the cell in MM/dd/yyyy HH:mm:ss form. With no stored pattern the cell is read as a
    /// native date. Otherwise its text is parsed with the stored pattern, so 2024-03-04 with
    /// yyyy-MM-dd becomes 03/04/2024 00:00:00.
    /// </summary>
    public static string GetDateTimeUsingFormat(XLCellValue cellValue, TableColumnsDto Column)
    {
        if (string.IsNullOrWhiteSpace(Column.DateTimeFormat))
        {
            return cellValue.GetDateTime().ToString("MM/dd/yyyy HH:mm:ss");
        }

        return DateTime.ParseExact(cellValue.ToString(), Column.DateTimeFormat, CultureInfo.InvariantCulture).ToString("MM/dd/yyyy HH:mm:ss");
    }

    /// <summary>
    /// Maps ClosedXML cell types to column types. Blank becomes None so that inference can tell
    /// empty cells apart. Other types, such as Boolean or TimeSpan, throw NotSupportedException,
    /// which the preview loops do not catch.
    /// </summary>
    public static ColumnTypeEnumDto GetCellType(IXLCell cell)
    {
        switch (cell.DataType)
        {
            case XLDataType.Text:
                return ColumnTypeEnumDto.Text;
            case XLDataType.Number:
                return ColumnTypeEnumDto.Number;
            case XLDataType.DateTime:
                return ColumnTypeEnumDto.Date;
            case XLDataType.Blank:
                return ColumnTypeEnumDto.None;
            default:
                throw new NotSupportedException($"Cell data type {cell.DataType} is not supported");
        }
    }
}
