/*
 * Tests drive the real Form1 through the Game subclass, which finds the form's timer by reflection
 * and stops it, so each test calls Tick, Press, Release or mouse handlers itself and then checks
 * control positions. Controls 0 to 9 are taken as the bars and control 10 as the red square. Tests
 * run one at a time because some move the real cursor and look through Application.OpenForms,
 * which all tests share.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApplication3.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    public class GameTests
    {
        [Fact]
        public void StartShowsTenBarsOnTheirOwnRowsAndTheSquareAtTheBottomCentre()
        {
            using (var form = new Form1())
            {
                // The timer is stopped before Show so that no tick moves the bars between showing
                // the form and the checks.
                Game.TimerOf(form).Stop();
                form.Show();
                Assert.True(form.Visible);
                List<PictureBox> boxes = form.Controls.OfType<PictureBox>().ToList();
                // There are ten bars and one square, and Take(10) relies on the bars coming first
                // in control order.
                Assert.Equal(11, boxes.Count);
                List<PictureBox> bars = boxes.Take(10).ToList();
                Assert.All(bars, bar => Assert.Equal(Color.Black, bar.BackColor));
                Assert.All(bars, bar => Assert.True(form.ClientRectangle.Contains(bar.Bounds)));
                // Each bar is counted among the bars that overlap it vertically, so exactly one
                // match means no two bars share any row.
                Assert.All(bars, bar => Assert.Single(bars, other => other.Top < bar.Bottom && bar.Top < other.Bottom));
                PictureBox square = boxes[10];
                Assert.Equal(Color.Red, square.BackColor);
                // The square's centre must lie within one pixel of the client area's centre, which
                // allows for rounding. For example, with width 300 and a 15 px square at Left 143,
                // the result is 143 + 7 - 150 = 0.
                Assert.InRange(square.Left + square.Width / 2 - form.ClientSize.Width / 2, -1, 1);
                Assert.All(bars, bar => Assert.True(bar.Bottom < square.Top));
                Assert.True(square.Bottom < form.ClientSize.Height);
            }
        }

        [Fact]
        public void EachTickMovesEveryBarFivePixelsAndTurnsItAtEitherSide()
        {
            using (var game = new Game())
            {
                int[] before = Enumerable.Range(0, 10).Select(i => game.Bar(i).Left).ToArray();
                game.Tick();
                Assert.Equal(before.Select(left => left + 5), Enumerable.Range(0, 10).Select(i => game.Bar(i).Left));

                PictureBox bar = game.Bar(0);
                // The bar starts 2 px short of the right edge. One tick carries it 3 px past the
                // edge, and the next tick brings it back 5 px, so it turns only after passing the
                // edge.
                bar.Left = game.Width - bar.Width - 2;
                game.Tick();
                Assert.Equal(game.Width - bar.Width + 3, bar.Left);
                game.Tick();
                Assert.Equal(game.Width - bar.Width - 2, bar.Left);

                // The left side mirrors this: 3 goes to -2, then back to 3.
                bar.Left = 3;
                game.Tick();
                Assert.Equal(-2, bar.Left);
                game.Tick();
                Assert.Equal(3, bar.Left);
            }
        }

        [Fact]
        public void AHeldArrowMovesTheSquareOnePixelATickUntilItIsReleased()
        {
            var steps = new Dictionary<Keys, Size>
            {
                { Keys.Up, new Size(0, -1) },
                { Keys.Down, new Size(0, 1) },
                { Keys.Left, new Size(-1, 0) },
                { Keys.Right, new Size(1, 0) },
            };
            using (var game = new Game())
            {
                foreach (KeyValuePair<Keys, Size> step in steps)
                {
                    Point moved = game.Square.Location + step.Value;
                    // Pressing the key twice stands for key auto-repeat, and the square must still
                    // move only one pixel per tick.
                    game.Press(step.Key);
                    game.Press(step.Key);
                    game.Tick();
                    Assert.Equal(moved, game.Square.Location);
                    // After release, the next tick must leave the square where it is.
                    game.Release(step.Key);
                    game.Tick();
                    Assert.Equal(moved, game.Square.Location);
                }
            }
        }

        [Fact]
        public void TouchingABarSendsTheSquareBackToTheStartAndStopsIt()
        {
            using (var game = new Game())
            {
                game.Square.Location = new Point(20, game.Start.Y);
                game.Press(Keys.Up);
                // The square sits on the start row moving up, and bar 0 is placed just left of it
                // and 2 px higher, so the next tick finds them touching.
                game.Bar(0).Location = new Point(10, game.Start.Y - 2);
                game.Tick();
                Point afterHit = game.Square.Location;
                Assert.Equal(game.Start.X, afterHit.X);
                // The tick that hits still runs its step after the reset.
                Assert.InRange(afterHit.Y, game.Start.Y - 1, game.Start.Y);
                // A second tick does not move the square, even though Up was never released.
                game.Tick();
                Assert.Equal(afterHit, game.Square.Location);
            }
        }

        [Fact]
        public void ReachingTheTopShowsYouWin()
        {
            // A message box blocks Tick until it closes, so this timer checks every 50 ms from
            // inside the modal loop and closes the box.
            using (var game = new Game())
            using (var closer = new Timer { Interval = 50 })
            {
                string shown = null;
                closer.Tick += (sender, e) =>
                {
                    // Game derives from Form1, so any other open form is taken to be the message
                    // box.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => !(form is Form1));
                    if (box != null)
                    {
                        // The text is read from the box's private msgbox_text field, so the test
                        // depends on a MessageBox built as a Form with that field.
                        shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                        box.Close();
                    }
                };
                closer.Start();
                // Starting at Top 1, the first tick reaches 0 without a win, and the second tick
                // shows "You Win".
                game.Square.Top = 1;
                game.Press(Keys.Up);
                game.Tick();
                Assert.Null(shown);
                game.Tick();
                Assert.Equal("You Win", shown);
                Assert.True(game.Square.Top > 0);
            }
        }

        [Fact]
        public void F5PutsTheSquareBackOnlyWhenItIsLow()
        {
            using (var game = new Game())
            {
                // Y 220 is the boundary: F5 resets the square at 220 but not at 219.
                game.Square.Location = new Point(30, 220);
                game.Press(Keys.F5);
                Assert.Equal(game.Start, game.Square.Location);

                game.Square.Location = new Point(30, 219);
                game.Press(Keys.F5);
                Assert.Equal(new Point(30, 219), game.Square.Location);
            }
        }

        [Fact]
        public void EscapeClosesTheWindow()
        {
            using (var game = new Game())
            {
                game.Show();
                game.Press(Keys.Escape);
                Assert.True(game.IsDisposed);
            }
        }

        [Fact]
        public void DraggingWithTheMouseMovesTheWindow()
        {
            using (var game = new Game())
            {
                game.Show();
                Point window = game.Location;
                // The cursor starts 10 px inside the window. The window must follow the cursor's
                // 30 by 20 move while the button is down.
                Cursor.Position = window + new Size(10, 10);
                game.Drag(new Size(30, 20));
                Assert.Equal(window + new Size(30, 20), game.Location);

                // With no button held, moving the cursor leaves the window in place.
                game.MoveCursor(new Size(15, 5));
                Assert.Equal(window + new Size(30, 20), game.Location);
            }
        }
    }

    // Form1 as the program creates it, with its timer stopped so that a test counts the ticks itself.
    class Game : Form1
    {
        private readonly Timer timer;

        public Game()
        {
            this.timer = TimerOf(this);
            this.timer.Stop();
            // The start position is taken before any test moves the square.
            this.Start = this.Square.Location;
        }

        public Point Start { get; }

        public PictureBox Square => (PictureBox)this.Controls[10];

        public static Timer TimerOf(Form1 form)
        {
            // Form1 keeps its timer in a private field named timer1.
            return (Timer)typeof(Form1).GetField("timer1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        public PictureBox Bar(int index) => (PictureBox)this.Controls[index];

        public void Press(Keys key) => this.OnKeyDown(new KeyEventArgs(key));

        public void Release(Keys key) => this.OnKeyUp(new KeyEventArgs(key));

        public void Tick()
        {
            // Calling the protected OnTick raises the timer's Tick handlers at once, even while
            // the timer is stopped.
            typeof(Timer).GetMethod("OnTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this.timer, new object[] { EventArgs.Empty });
        }

        public void Drag(Size by)
        {
            // The event coordinates stay at zero, and only the real cursor moves between button
            // down and button up.
            this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            this.MoveCursor(by);
            this.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        public void MoveCursor(Size by)
        {
            Cursor.Position += by;
            // The move event carries no button, the way a move with the button released would
            // arrive.
            this.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
        }
    }
}
