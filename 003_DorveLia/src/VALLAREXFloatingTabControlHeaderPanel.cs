using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Input;

namespace DorveLia
{
    /// <summary>
    /// A header panel that gives every tab the size of the largest header and fills a row-major
    /// grid. The number of columns is the number of such cells that fit across the available width.
    /// </summary>
    public class VALLAREXFloatingTabControlHeaderPanel : TabPanel
    {
        static VALLAREXFloatingTabControlHeaderPanel()
        {
            // Tab moves focus into the strip once; the arrow keys then cycle through the headers.
            KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(VALLAREXFloatingTabControlHeaderPanel),
                new FrameworkPropertyMetadata(KeyboardNavigationMode.Once));
            KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(VALLAREXFloatingTabControlHeaderPanel), new FrameworkPropertyMetadata(KeyboardNavigationMode.Cycle));
        }


        // The Max Width of the UI-Elements
        private double MaxWidth = 0;

        // The Max Height of the UI-Elements
        private double MaxHeight = 0;

        // The nr of possible columns in the panel
        private int NrOfPossibleColumns = 0;

        // The nr of rows
        private int NrOfRows = 0;

        public VALLAREXFloatingTabControlHeaderPanel()
        {
        }

        /// <summary>
        /// Ermittelt die gesamte Übergroße des Tabcontrols
        /// </summary>
        /// <param name="availableSize">Size of the available.</param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            MaxWidth = 0;
            MaxHeight = 0;

            // Ermittle die Gesamte Übergröße
            foreach (UIElement child in this.Children)
            {
                child.Measure(availableSize);
                MaxWidth = Math.Max(MaxWidth, child.DesiredSize.Width);
                MaxHeight = Math.Max(MaxHeight, child.DesiredSize.Height);
            }

            // über alle Kinder nocheinmal gehen, und für alle den selben Wert setzen
            foreach (UIElement child in this.Children)
            {
                // A second measure at the common cell size, so each child's desired size matches
                // the cell it is given in Arrange.
                child.Measure(new Size(MaxWidth, MaxHeight));
            }

            // Wie viele Spalten benötigen wir
            NrOfPossibleColumns = (int)(availableSize.Width / MaxWidth);
            // Mindestens eine Spalte
            if (NrOfPossibleColumns < 1) NrOfPossibleColumns = 1;
            // Wie viele Reihen pro Spalte
            NrOfRows = (int)Math.Ceiling((double)this.Children.Count / NrOfPossibleColumns);

            // Übergib die allgemeine Größe stellvertrtend
            return new Size(MaxWidth * NrOfPossibleColumns, MaxHeight * NrOfRows);
        }


        /// <summary>
        /// Platziert die UI-Elemente im Panel
        /// </summary>
        /// <param name="arrangeSize">Size of the arrange.</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            Point objStartPosition;

            objStartPosition = new Point();

            // Counts from 1, so the wrap test below fires after NrOfPossibleColumns cells.
            int iColumn = 1;

            foreach (UIElement child in this.Children)
            {
                // Arrange über bisherige Listen-Elemente (oben links beginnend)
                child.Arrange(new Rect(objStartPosition, new Size(MaxWidth, MaxHeight)));
                // Nächste Position auf einer neuen Reihe
                objStartPosition.X += MaxWidth;
                iColumn++;

                if (iColumn > NrOfPossibleColumns)
                {
                    // Stzre X auf ursprungsposition, zähle in die nächste Zeile
                    objStartPosition.X = 0;
                    objStartPosition.Y += MaxHeight;
                    // Setze die Spalte auf 1
                    iColumn = 1;
                }
            }
            
            // Returns the whole size given, not the grid size, so the panel takes all the space it
            // is granted.
            return arrangeSize;
        }
    }
}
