using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Configurator.Configuration.Components.PrintFormEditor
{
    partial class ReportDesigner
    {
        private partial class CellPropDlg : Form
        {                                                                  //cell property form
            private void frmLabel_MouseClick(object sender, MouseEventArgs e)
            {
                if (e.X >= 16 && e.X <= frmLabel.Width - 16 && e.Y >= 0 && e.Y <= 15) //mouse at top
                {
                    if (e.Button == MouseButtons.Left && e.Clicks != 0)                  // form top frame
                    {
                        bFrames[0] = bCurFwidth;                                        //at width and style        
                        fStyles[0] = curFStyle;
                    }
                    else
                    {                                                                   // select frame to change
                        Byte old = 255;
                        if (bCurFsel != 255) old = bCurFsel;
                        bCurFsel = 0;
                        ClearFrameSelection(old);
                    }
                    frmLabel.Invalidate(new Rectangle(6, 3, frmLabel.Width - 12, 8));
                }
                else if (e.X >= 16 && e.X <= frmLabel.Width - 16 && e.Y >= frmLabel.Height - 15 && e.Y <= frmLabel.Height) //mouse at bottom
                {
                    if (e.Button == MouseButtons.Left && e.Clicks != 0)                 // set form bottom frame
                    {
                        bFrames[1] = bCurFwidth;
                        fStyles[1] = curFStyle;
                    }
                    else
                    {                                                                   // select frame to change
                        Byte old = 255;
                        if (bCurFsel != 255) old = bCurFsel;
                        bCurFsel = 1;
                        ClearFrameSelection(old);
                    }
                    frmLabel.Invalidate(new Rectangle(6, frmLabel.Height - 12, frmLabel.Width - 12, 8));
                }
                else if (e.X >= 0 && e.X <= 15 && e.Y >= 16 && e.Y <= frmLabel.Height - 16) //mouse at left
                {                                                                       // left form frame
                    if (e.Button == MouseButtons.Left && e.Clicks != 0)
                    {
                        bFrames[2] = bCurFwidth;
                        fStyles[2] = curFStyle;
                    }
                    else
                    {                                                                   // select frame to change
                        Byte old = 255;
                        if (bCurFsel != 255) old = bCurFsel;
                        bCurFsel = 2;
                        ClearFrameSelection(old);
                    }
                    frmLabel.Invalidate(new Rectangle(3, 6, 8, frmLabel.Height - 12));
                }
                else if (e.X >= frmLabel.Width - 15 && e.X <= frmLabel.Width && e.Y >= 16 && e.Y <= frmLabel.Height - 16) //mouse at right
                {                                                                       // set form right frame
                    if (e.Button == MouseButtons.Left && e.Clicks != 0)
                    {
                        bFrames[3] = bCurFwidth;
                        fStyles[3] = curFStyle;
                    }
                    else
                    {                                                                   // select frame to change
                        Byte old = 255;
                        if (bCurFsel != 255) old = bCurFsel;
                        bCurFsel = 3;
                        ClearFrameSelection(old);
                    }
                    frmLabel.Invalidate(new Rectangle(frmLabel.Width - 12, 6, 8, frmLabel.Height - 12));
                }
                else if (((e.X >= frmLabel.Width / 2 - 7) && (e.X <= frmLabel.Width / 2 + 7) && (e.Y >= 16) && (e.Y <= frmLabel.Height / 2 - 8)) ||
                        ((e.X >= frmLabel.Width / 2 - 7) && (e.X <= frmLabel.Width / 2 + 7) && (e.Y >= frmLabel.Height / 2 + 8) && (e.Y <= frmLabel.Height - 16))) //mouse at vertical separate
                {                                                                       //set frame at vertical cell separate
                    if (e.Button == MouseButtons.Left && e.Clicks != 0)
                    {
                        bFrames[4] = bCurFwidth;
                        fStyles[4] = curFStyle;
                    }
                    else
                    {                                                                   // select frame to change
                        Byte old = 255;
                        if (bCurFsel != 255) old = bCurFsel;
                        bCurFsel = 4;
                        ClearFrameSelection(old);
                    }
                    frmLabel.Invalidate(new Rectangle(frmLabel.Width / 2 - 4, 6, 8, frmLabel.Height - 12));
                }
                else if (((e.X >= 16) && (e.X <= frmLabel.Width / 2 - 8) && (e.Y >= frmLabel.Height / 2 - 7) && (e.Y <= frmLabel.Height / 2 + 7)) ||
                        ((e.X >= frmLabel.Width / 2 + 8) && (e.X <= frmLabel.Width - 16) && (e.Y >= frmLabel.Height / 2 - 7) && (e.Y <= frmLabel.Height / 2 + 7))) //mouse at horizontal separate 
                {                                                                       //set frame at horizontal cell separate
                    if (e.Button == MouseButtons.Left && e.Clicks != 0)
                    {
                        bFrames[5] = bCurFwidth;
                        fStyles[5] = curFStyle;
                    }
                    else
                    {                                                                   // select frame to change
                        Byte old = 255;
                        if (bCurFsel != 255) old = bCurFsel;
                        bCurFsel = 5;
                        ClearFrameSelection(old);
                    }
                    frmLabel.Invalidate(new Rectangle(6, frmLabel.Height / 2 - 4, frmLabel.Width - 12, 8));
                }
                else if ((e.X > frmLabel.Width / 2 - 7) && (e.X < frmLabel.Width / 2 + 7) && (e.Y > frmLabel.Height / 2 - 7) && (e.Y < frmLabel.Height / 2 + 7)) //mouse at cross
                {
                    if (e.Button == MouseButtons.Left && e.Clicks != 0)
                    {       //set frame at vertical and horizontal cell separates
                        bFrames[4] = bCurFwidth;
                        fStyles[4] = curFStyle;
                        bFrames[5] = bCurFwidth;
                        fStyles[5] = curFStyle;
                    }
                    else
                    {                                                                   // select frame to change
                        Byte old = 255;
                        if (bCurFsel != 255) old = bCurFsel;
                        bCurFsel = 6;
                        ClearFrameSelection(old);
                    }
                    frmLabel.Invalidate(new Rectangle(frmLabel.Width / 2 - 4, 6, 8, frmLabel.Height - 12));
                    frmLabel.Invalidate(new Rectangle(6, frmLabel.Height / 2 - 4, frmLabel.Width - 12, 8));
                }
                else
                {                                                                       // select frame to change
                    if (e.Clicks == 0)
                    {                                                                   // frame width was changed
                        Byte old = 255;
                        if (bCurFsel != 255) old = bCurFsel;
                        bCurFsel = 255;
                        ClearFrameSelection(old);
                        return;
                    }
                }
            }

            private void DrawFrameSel(Graphics g, Pen p)
            {
                if (bCurFwidth == 0) 
                {                                                 //don't draw frame
                    g.FillRectangle(Brushes.LightGreen, 3, 4, ftypeLabel.Width - 7, 13);
                    g.DrawRectangle(p, 3, 4, ftypeLabel.Width - 7, 13);
                    return;
                }
                int x = 0, y = 0;
                if (bCurFwidth == 1)
                    x = 3;
                else if (bCurFwidth == 2)
                    x = ftypeLabel.Width / 2 + 1;

                switch (curFStyle)
                {
                    case DashStyle.Solid:
                        y = 21;
                        break;
                    case DashStyle.Dot:
                        y = 36;
                        break;
                    case DashStyle.Dash:
                        y = 51;
                        break;
                    case DashStyle.DashDot:
                        y = 66;
                        break;
                    case DashStyle.DashDotDot:
                        y = 81;
                        break;
                }
                g.FillRectangle(Brushes.LightGreen, x, y, 50, 8);
                g.DrawRectangle(p, x, y, 50, 8);
            }

            private void ftypeLabel_Click(object sender, MouseEventArgs e)
            {
                Region rg = new Region();
                rg.MakeEmpty();
                if (bCurFwidth == 0)
                {                                                 //don't draw frame
                    rg.Union(new Rectangle(3, 4, ftypeLabel.Width - 6, 14));
                }
                else
                {
                    int x = 0, y = 0;
                    if (bCurFwidth == 1)
                        x = 3;
                    else if (bCurFwidth == 2)
                        x = ftypeLabel.Width / 2 + 1;
                    switch (curFStyle)
                    {
                        case DashStyle.Solid:
                            y = 21;
                            break;
                        case DashStyle.Dot:
                            y = 36;
                            break;
                        case DashStyle.Dash:
                            y = 51;
                            break;
                        case DashStyle.DashDot:
                            y = 66;
                            break;
                        case DashStyle.DashDotDot:
                            y = 81;
                            break;
                    }
                    rg.Union(new Rectangle(x, y, 51, 9));
                }
                if ((e.X >= 3) && e.Y >= 4 && e.X <= ftypeLabel.Width - 4 && e.Y <= 17)
                {                                                 //None
                    bCurFwidth = 0;
                    rg.Union(new Rectangle(3, 4, ftypeLabel.Width - 6, 14));
                }
                else if ((e.X >= 0) && (e.Y >= 18) && (e.X <= ftypeLabel.Width / 2 - 1) && (e.Y <= 32))  //thin Solid
                {
                    bCurFwidth = 1;
                    curFStyle = DashStyle.Solid;
                    rg.Union(new Rectangle(3, 21, 51, 9));
                }
                else if ((e.X >= ftypeLabel.Width / 2 + 1) && (e.Y >= 18) && (e.X <= ftypeLabel.Width) && (e.Y <= 32))  //thick Solid
                {
                    bCurFwidth = 2;
                    curFStyle = DashStyle.Solid;
                    rg.Union(new Rectangle(ftypeLabel.Width / 2 + 1, 21, 51, 9));
                }
                else if ((e.X >= 0) && (e.Y >= 33) && (e.X <= ftypeLabel.Width / 2 - 1) && (e.Y <= 47)) //thin Dot
                {
                    bCurFwidth = 1;
                    curFStyle = DashStyle.Dot;
                    rg.Union(new Rectangle(3, 36, 51, 9));
                }
                else if ((e.X >= ftypeLabel.Width / 2 + 1) && (e.Y >= 33) && (e.X <= ftypeLabel.Width) && (e.Y <= 47))  //thick Dot
                {
                    bCurFwidth = 2;
                    curFStyle = DashStyle.Dot;
                    rg.Union(new Rectangle(ftypeLabel.Width / 2 + 1, 36, 51, 9));
                }
                else if ((e.X >= 0) && (e.Y >= 48) && (e.X <= ftypeLabel.Width / 2 - 1) && (e.Y <= 63)) //thin Dash
                {
                    bCurFwidth = 1;
                    curFStyle = DashStyle.Dash;
                    rg.Union(new Rectangle(3, 51, 51, 9));
                }
                else if ((e.X >= ftypeLabel.Width / 2 + 1) && (e.Y >= 48) && (e.X <= ftypeLabel.Width) && (e.Y <= 62))  //thick Dash
                {
                    bCurFwidth = 2;
                    curFStyle = DashStyle.Dash;
                    rg.Union(new Rectangle(ftypeLabel.Width / 2 + 1, 51, 51, 9));
                }
                else if ((e.X >= 0) && (e.Y >= 63) && (e.X <= ftypeLabel.Width / 2 - 1) && (e.Y <= 77)) //thin DashDot
                {
                    bCurFwidth = 1;
                    curFStyle = DashStyle.DashDot;
                    rg.Union(new Rectangle(3, 66, 51, 9));
                }
                else if ((e.X >= ftypeLabel.Width / 2 + 1) && (e.Y >= 63) && (e.X <= ftypeLabel.Width) && (e.Y <= 77))  //thick DashDot
                {
                    bCurFwidth = 2;
                    curFStyle = DashStyle.DashDot;
                    rg.Union(new Rectangle(ftypeLabel.Width / 2 + 1, 66, 51, 9));
                }
                else if ((e.X >= 0) && (e.Y >= 78) && (e.X <= ftypeLabel.Width / 2 - 1) && (e.Y <= 92)) //thin DashDotDot
                {
                    bCurFwidth = 1;
                    curFStyle = DashStyle.DashDotDot;
                    rg.Union(new Rectangle(3, 81, 51, 9));
                }
                else if ((e.X >= ftypeLabel.Width / 2 + 1) && (e.Y >= 78) && (e.X <= ftypeLabel.Width) && (e.Y <= 92))  //thick DashDotDot
                {
                    bCurFwidth = 2;
                    curFStyle = DashStyle.DashDotDot;
                    rg.Union(new Rectangle(ftypeLabel.Width / 2 + 1, 81, 51, 9));
                }
                ftypeLabel.Invalidate(rg);
            }

            private void ftypeLabel_Paint(object sender, PaintEventArgs e)
            {
                ftypeLabel.BackColor = Color.White;
                Graphics g = e.Graphics;
                Pen pen = new Pen(System.Drawing.Color.Black, 1);
                pen.DashStyle = DashStyle.Dot;
                DrawFrameSel(g, pen);
                StringFormat strFormat = new StringFormat();
                strFormat.LineAlignment = StringAlignment.Center;
                strFormat.Alignment = StringAlignment.Center;
                g.DrawString("None", new Font("Arial", 8), Brushes.Black, new Rectangle(0, 4, ftypeLabel.Width, 13), strFormat);
                pen = new Pen(System.Drawing.Color.Black, 1);
                pen.DashStyle = DashStyle.Solid;
                g.DrawLine(pen, 6, 25, (ftypeLabel.Width / 2 - 5), 25);
                pen = new Pen(System.Drawing.Color.Black, 1);
                pen.DashStyle = DashStyle.Dot;
                g.DrawLine(pen, 6, 40, (ftypeLabel.Width / 2 - 5), 40);
                pen = new Pen(System.Drawing.Color.Black, 1);
                pen.DashStyle = DashStyle.Dash;
                g.DrawLine(pen, 6, 55, (ftypeLabel.Width / 2 - 5), 55);
                pen = new Pen(System.Drawing.Color.Black, 1);
                pen.DashStyle = DashStyle.DashDot;
                g.DrawLine(pen, 6, 70, (ftypeLabel.Width / 2 - 5), 70);
                pen = new Pen(System.Drawing.Color.Black, 1);
                pen.DashStyle = DashStyle.DashDotDot;
                g.DrawLine(pen, 6, 85, (ftypeLabel.Width / 2 - 5), 85);
                pen = new Pen(System.Drawing.Color.Black, 2);
                pen.DashStyle = DashStyle.Solid;
                g.DrawLine(pen, (ftypeLabel.Width / 2 + 4), 25, (ftypeLabel.Width - 7), 25);
                pen = new Pen(System.Drawing.Color.Black, 2);
                pen.DashStyle = DashStyle.Dot;
                g.DrawLine(pen, (ftypeLabel.Width / 2 + 4), 40, (ftypeLabel.Width - 7), 40);
                pen = new Pen(System.Drawing.Color.Black, 2);
                pen.DashStyle = DashStyle.Dash;
                g.DrawLine(pen, (ftypeLabel.Width / 2 + 4), 55, (ftypeLabel.Width - 7), 55);
                pen = new Pen(System.Drawing.Color.Black, 2);
                pen.DashStyle = DashStyle.DashDot;
                g.DrawLine(pen, (ftypeLabel.Width / 2 + 4), 70, (ftypeLabel.Width - 7), 70);
                pen = new Pen(System.Drawing.Color.Black, 2);
                pen.DashStyle = DashStyle.DashDotDot;
                g.DrawLine(pen, (ftypeLabel.Width / 2 + 4), 85, (ftypeLabel.Width - 7), 85);
            }

            private void frmLabel_Paint(object sender, PaintEventArgs e)
            {                                                                       // draw form and cell color
                if (backCol.A == 0) frmLabel.BackColor = Color.White;
                else frmLabel.BackColor = backCol;
                Graphics g = e.Graphics;
                int red = 0, green = 0, blue = 0;
                if (backCol.R >= 128) red = backCol.R / 2;
                else red = 255 - backCol.R;
                if (backCol.R == 255 && backCol.G == 255 && backCol.B == 255) green = 255;
                else if (backCol.G >= 128) green = backCol.G / 2;
                else green = 255 - backCol.G;
                if (backCol.B >= 128) blue = backCol.B / 2;
                else blue = 255 - backCol.B;
                Color A = Color.FromArgb(red, green, blue);
                switch (bCurFsel)
                {
                    case 0:
                        g.FillRectangle(new SolidBrush(A), 7, 4, frmLabel.Width - 15, 6);
                        break;
                    case 1:
                        g.FillRectangle(new SolidBrush(A), 7, frmLabel.Height - 11,
                                       frmLabel.Width - 15, 6);
                        break;
                    case 2:
                        g.FillRectangle(new SolidBrush(A), 4, 7, 6, frmLabel.Height - 15);
                        break;
                    case 3:
                        g.FillRectangle(new SolidBrush(A), frmLabel.Width - 11, 7,
                                      6, frmLabel.Height - 15);
                        break;
                    case 4:
                        if (selMode != SelectionMode.Cell)
                            g.FillRectangle(new SolidBrush(A), frmLabel.Width / 2 - 3, 7, 6,
                                             frmLabel.Height - 15);
                        break;
                    case 5:
                        if (selMode != SelectionMode.Cell)
                            g.FillRectangle(new SolidBrush(A), 7,
                                frmLabel.Height / 2 - 3, frmLabel.Width - 15, 6);
                        break;
                    case 6:
                        if (selMode != SelectionMode.Cell)
                        {
                            g.FillRectangle(new SolidBrush(A), frmLabel.Width / 2 - 3, 7, 6,
                                             frmLabel.Height - 15);
                            g.FillRectangle(new SolidBrush(A), 7,
                                frmLabel.Height / 2 - 3, frmLabel.Width - 15, 6);
                        }
                        break;
                    default:
                        break;
                }
                                                                                        // draw form frame
                g.DrawLine(new Pen(Color.Gray, 2), 7, 2, 7, 6);
                g.DrawLine(new Pen(Color.Gray, 2), 2, 7, 6, 7);
                g.DrawLine(new Pen(Color.Gray, 2), 7, frmLabel.Height - 3, 7, frmLabel.Height - 7);
                g.DrawLine(new Pen(Color.Gray, 2), 2, frmLabel.Height - 8, 6, frmLabel.Height - 8);
                g.DrawLine(new Pen(Color.Gray, 2), frmLabel.Width - 8, frmLabel.Height - 3,
                                  frmLabel.Width - 8, frmLabel.Height - 7);
                g.DrawLine(new Pen(Color.Gray, 2), frmLabel.Width - 3, frmLabel.Height - 8,
                                                  frmLabel.Width - 7, frmLabel.Height - 8);
                g.DrawLine(new Pen(Color.Gray, 2), frmLabel.Width - 8, 2, frmLabel.Width - 8, 6);
                g.DrawLine(new Pen(Color.Gray, 2), frmLabel.Width - 3, 7, frmLabel.Width - 7, 7);
                                                                                        // test print
                StringFormat strFormat = new StringFormat();
                strFormat.Alignment = StringAlignment.Center;
                strFormat.LineAlignment = StringAlignment.Center;
                if (selMode == SelectionMode.Cell)
                    g.DrawString("Text", new Font("Times New Roman", 12), new SolidBrush(foreCol), new Rectangle(0, 0, frmLabel.Width, frmLabel.Height), strFormat);
                if (selMode == SelectionMode.Cells)                                     // draw four cells
                {
                    g.DrawLine(new Pen(Color.Gray, 2), frmLabel.Width / 2, 2, frmLabel.Width / 2, 6);
                    g.DrawLine(new Pen(Color.Gray, 2), frmLabel.Width / 2 - 2, 6, frmLabel.Width / 2 + 2, 6);
                    g.DrawLine(new Pen(Color.Gray, 2), 2, frmLabel.Height / 2, 6, frmLabel.Height / 2);
                    g.DrawLine(new Pen(Color.Gray, 2), 6, frmLabel.Height / 2 - 2, 6, frmLabel.Height / 2 + 2);
                    g.DrawLine(new Pen(Color.Gray, 2), frmLabel.Width / 2, frmLabel.Height - 3, frmLabel.Width / 2,
                                                         frmLabel.Height - 7);
                    g.DrawLine(new Pen(Color.Gray, 2), frmLabel.Width / 2 - 2, frmLabel.Height - 7,
                                           frmLabel.Width / 2 + 2, frmLabel.Height - 7);
                    g.DrawLine(new Pen(Color.Gray, 2), frmLabel.Width - 7, frmLabel.Height / 2 - 2, frmLabel.Width - 7,
                                                                       frmLabel.Height / 2 + 2);
                    g.DrawLine(new Pen(Color.Gray, 2), frmLabel.Width - 3, frmLabel.Height / 2, frmLabel.Width - 7,
                                                                                  frmLabel.Height / 2);
                    g.DrawString("Text", new Font("Times New Roman", 12), new SolidBrush(foreCol), new Rectangle(7,
                        7, frmLabel.Width / 2 - 14, frmLabel.Height / 2 - 14), strFormat);
                    g.DrawString("Text", new Font("Times New Roman", 12), new SolidBrush(foreCol), new Rectangle(
                        frmLabel.Width / 2, 7, frmLabel.Width / 2 - 14, frmLabel.Height / 2 - 14), strFormat);
                    g.DrawString("Text", new Font("Times New Roman", 12), new SolidBrush(foreCol), new Rectangle(
                        frmLabel.Width / 2, frmLabel.Height / 2, frmLabel.Width / 2 - 14, frmLabel.Height / 2 - 14), strFormat);
                    g.DrawString("Text", new Font("Times New Roman", 12), new SolidBrush(foreCol), new Rectangle(7,
                        frmLabel.Height / 2, frmLabel.Width / 2 - 14, frmLabel.Height / 2 - 14), strFormat);
                }
                                                                                        // draw frames
                int cnt;
                if (selMode != SelectionMode.Cells) cnt = 4;
                else cnt = 6;
                for (int i = 0; i < cnt; i++)
                {
                    if (bFrames[i] != 0)
                    {
                        int x1 = 0, x2 = 0, y1 = 0, y2 = 0;
                        switch (i)
                        {
                            case 0:
                                x1 = 7; x2 = frmLabel.Width - 8; y1 = 7; y2 = 7; break;
                            case 1:
                                x1 = 7; x2 = frmLabel.Width - 8; y1 = frmLabel.Height - 8;
                                y2 = frmLabel.Height - 8; break;
                            case 2:
                                x1 = 7; x2 = 7; y1 = 7; y2 = frmLabel.Height - 8; break;
                            case 3:
                                x1 = frmLabel.Width - 8; x2 = frmLabel.Width - 8; y1 = 7;
                                y2 = frmLabel.Height - 8; break;
                            case 4:
                                x1 = frmLabel.Width / 2; x2 = frmLabel.Width / 2; y1 = 7;
                                y2 = frmLabel.Height - 8; break;
                            case 5:
                                x1 = 7; x2 = frmLabel.Width - 8; y1 = frmLabel.Height / 2;
                                y2 = frmLabel.Height / 2; break;
                        }
                        Pen pen = new Pen(frameCol, bFrames[i]);
                        pen.DashStyle = fStyles[i];
                        g.DrawLine(pen, new Point(x1, y1), new Point(x2, y2));
                    }
                }
            }

            private void AlignBut_Click(object sender, System.EventArgs e)
            {
                TLbut.Text = "";                                                        //clear all
                TCbut.Text = "";                                                        //align
                TRbut.Text = "";                                                        //buttons
                MLbut.Text = "";
                MCbut.Text = "";
                MRbut.Text = "";
                BLbut.Text = "";
                BCbut.Text = "";
                BRbut.Text = "";
                (((Button)sender).Text) = " ";                                          //set mark at pressed
                if (sender == TLbut)
                    cellAlign = AlignEnum.TopLeft;
                else if (sender == TCbut)
                    cellAlign = AlignEnum.TopCenter;
                else if (sender == TRbut)
                    cellAlign = AlignEnum.TopRight;
                else if (sender == MLbut)
                    cellAlign = AlignEnum.MiddleLeft;
                else if (sender == MCbut)
                    cellAlign = AlignEnum.MiddleCenter;
                else if (sender == MRbut)
                    cellAlign = AlignEnum.MiddleRight;
                else if (sender == BLbut)
                    cellAlign = AlignEnum.BottomLeft;
                else if (sender == BCbut)
                    cellAlign = AlignEnum.BottomCenter;
                else if (sender == BRbut)
                    cellAlign = AlignEnum.BottomRight;
            }
        }
    }
}
