/*
 * Runs a small dodging game on a borderless form: ten black bars slide back and forth across fixed
 * rows while the player steers a red square upward with the arrow keys. One timer drives it all:
 * each tick GameProcess moves the bars, End checks for hits and for the win line, and the key
 * handlers add or remove per-direction movement handlers on that same timer while a key is held.
 * The shared state is the order of the form's Controls, the speeds array and the four direction
 * flags. The mouse handlers let the user drag the borderless window.
 */
namespace WindowsFormsApplication3
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;

    public partial class Form1 : Form
    {
        private PictureBox pictures;
        private PictureBox PictureRed;
        private bool move;
        private Random RanInt;
        private int MouseX;
        private int MouseY;
        private int Y = 0;
        private Timer timer1;
        /// <summary>
        /// Each flag is true while its direction's handler is not subscribed. KeyDown repeats while
        /// a key is held, and the flag stops those repeats from subscribing the same handler again.
        /// </summary>
        private bool Up = true, Down = true, LeftBool = true, RightBool = true;
        /// <summary>
        /// One horizontal speed per bar, in the order the bars are created.
        /// </summary>
        private int[] speeds = new int[10];
        private bool once = true;
        public Form1()
        {
            this.InitializeComponent();
            this.RanInt = new Random();
            // The bars land in rows 22, 44, up to 220, each at a random X below Width - 51 so that
            // its 50-pixel width starts inside the form. Only the last bar stays referenced by
            // pictures.
            for (int i = 0; i < 10; i++)
            {
                Y += 22;
                this.pictures = new PictureBox()
                {
                    Parent = this,
                    BackColor = Color.Black,
                    Location = new Point(RanInt.Next(0, Width - 51), Y),
                    Width = 50,
                    Height = 7,
                };
                speeds[i] = 5;
            }
            this.PictureRed = new PictureBox()
            {
                Parent = this,
                BackColor = Color.Red,
                Width = 7,
                Height = 7,
            };
            // On the 257-pixel form this is 257/2 - 7/2 = 128 - 3 = 125 with integer division, at
            // Y 242, below the lowest bar row.
            this.PictureRed.Location = new Point(Width / 2 - PictureRed.Width / 2, 242);
            // Interval 1 asks for the fastest tick. Handlers run in the order they were
            // subscribed, so GameProcess and End run before any Move handler added later.
            this.timer1 = new Timer()
            {
                Enabled = true,
                Interval = 1,
            };
            this.timer1.Tick += this.GameProcess;
            this.timer1.Tick += this.End;
        }
        private void GameProcess(object sender, EventArgs e)
        {
            // Controls keeps creation order, so the ten bars are indices 0 to 9 and line[i] shares
            // its index with speeds[i]; the red square is index 10 and the loop never reaches it.
            List<PictureBox> line = Controls.OfType<PictureBox>().ToList();
            for (int i = 0; i < 10; i++)
            {
                if (line[i].Name != "PictureRed")
                {
                    // speeds[i] is in pixels per tick, and only its sign changes when
                    // the bar reaches either side of the form.
                    line[i].Left += speeds[i];
                    // For example, a bar at Left 205 moving +5 reaches 210, and 210 + 50 = 260 >=
                    // 257, so its speed becomes -5.
                    if(line[i].Left + line[i].Width >= Width)
                        speeds[i] *= -1;
                    if (line[i].Left <= 0)
                        speeds[i] *= -1;
                }
            }
        }
        
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Up:
                    if(Up)
                    {
                        // While subscribed, the handler moves the square one pixel on every tick
                        // until KeyUp removes it.
                        timer1.Tick += MoveUp;
                        Up = false;
                    }
                    break;
                case Keys.Down:
                    if(Down)
                    {
                        timer1.Tick += MoveDown;
                        Down = false;
                    }
                    break;
                case Keys.Left:
                    if(LeftBool)
                    {
                        timer1.Tick += MoveLeft;
                        LeftBool = false;
                    }    
                    break;
                case Keys.Right:
                    if(RightBool)
                    {
                        timer1.Tick += MoveRight;
                        RightBool = false;
                    }    
                    break;
            }
            if (e.KeyData == Keys.F5)
            {
                // The square goes back to its start only when its Top is at or below 220, the
                // lowest bar row.
                if (this.PictureRed.Top >= 220)
                   this.PictureRed.Location = new Point(Width / 2 - PictureRed.Width / 2, 242);
            }
            if (e.KeyData == Keys.Escape)
                this.Close();
        }
        private void Form1_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Up:
                    // Resetting the flag lets the next KeyDown subscribe the handler again.
                    timer1.Tick -= MoveUp;
                    Up = true;
                    break;
                case Keys.Down:
                    timer1.Tick -= MoveDown;
                    Down = true;
                    break;
                case Keys.Left:
                    timer1.Tick -= MoveLeft;
                    LeftBool = true;
                    break;
                case Keys.Right:
                    timer1.Tick -= MoveRight;
                    RightBool = true;
                    break;
            }
        }
        /// <summary>
        /// Each Move handler shifts the square by one pixel per tick, and only while its bounds
        /// check against the form holds.
        /// </summary>
        private void MoveUp(object sender, EventArgs e)
        {
            if(PictureRed.Top >= 0)
                PictureRed.Top -= 1;
        }
        private void MoveDown(object sender, EventArgs e)
        {
            if(PictureRed.Top + PictureRed.Height <= Height)
                PictureRed.Top += 1;
        }
        private void MoveLeft(object sender, EventArgs e)
        {
            if(PictureRed.Left >= 0)
                PictureRed.Left -= 1;
        }
        private void MoveRight(object sender, EventArgs e)
        {
            if(PictureRed.Left + PictureRed.Width <= Width)
                PictureRed.Left += 1;
        }
        private void End(object sender, EventArgs e)
        {
            // Tests every ordered pair of boxes. Box i touches box j when i.X lies within [j.X -
            // i.Width, j.X + j.Width] and the same holds for Y. The bars are 22 pixels apart and 7
            // tall, so a hit can only involve the red square. Example: a square at X 100 touches a
            // bar at X 60 with width 50, because 100 >= 60 - 7 and 100 <= 110.
            List<PictureBox> line = Controls.OfType<PictureBox>().ToList();
            for(int i = 0; i < line.Count; i++)
            {
                for (int j = 0; j < line.Count; j++)
                {
                    if (i != j)
                        if (line[i].Location.X >= line[j].Location.X - line[i].Width && 
                            line[i].Location.X <= line[j].Location.X + line[j].Width && 
                            line[i].Location.Y >= line[j].Location.Y - line[i].Height && 
                            line[i].Location.Y <= line[j].Location.Y + line[j].Height)
                        {
                            // A hit sends the square back to its start and drops all movement
                            // handlers. The direction flags are left unchanged, so a key must be
                            // released and pressed again before the square moves.
                            this.PictureRed.Location = new Point(Width / 2 - PictureRed.Width / 2, 242);
                            timer1.Tick -= MoveUp;
                            timer1.Tick -= MoveDown;
                            timer1.Tick -= MoveLeft;
                            timer1.Tick -= MoveRight;
                        }
                }
            }
            // Reaching Y 0 or above wins. The square is moved to Y 5 before the message box, so
            // the win condition no longer holds on later ticks.
            if(this.PictureRed.Location.Y <= 0) //성공
            {
                if(once)
                {
                    once = false;
                    timer1.Tick -= MoveUp;
                    timer1.Tick -= MoveDown;
                    timer1.Tick -= MoveLeft;
                    timer1.Tick -= MoveRight;
                    PictureRed.Top = 5;
                    once = true;
                    MessageBox.Show("You Win");
                }
            }
        }
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            move = true;
            // Stores the cursor's offset from the form's top-left in screen coordinates. MouseMove
            // subtracts it, so the form keeps the same grab point while it is dragged.
            MouseX = MousePosition.X - this.Left;
            MouseY = MousePosition.Y - this.Top;
        }
        private void Form1_MouseUp(object sender, MouseEventArgs e)
        {
            move = false;
        }
        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            if (move)
                this.Location = new Point(MousePosition.X - MouseX, MousePosition.Y - MouseY);
        }
    }
}
