/*
 * Draws one part's row in a motion timeline and forwards pointer input on it. SetKeyFrame adds,
 * updates or drops entries in a list of keyframe leaves. Update then rebuilds every shape in
 * PartsGrid from that list, the frame count and the current frame, and finishes by adding the
 * current-frame marker line as the last child. UpdateOnlyCurrentFrame relies on that order to
 * replace only the marker. Clicks and left-button drags become a fraction of the row width, which
 * is sent with the part name to the application's time table window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace RENMETEC
{
    /// <summary>
    /// TimeTableCell.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeTableCell : UserControl
    {
        public String strPartsName;

        /// <summary>
        /// Frame count from the last Update; UpdateOnlyCurrentFrame reuses it to get the per-frame
        /// width.
        /// </summary>
        public float fMaxFrame = 1;
        /// <summary>
        /// Keyframes for this row. SetKeyFrame adds a leaf only when no leaf has the same frame, so
        /// each frame value appears at most once.
        /// </summary>
        List<TimeTableCellKeyFrameLeaf> clsKeyFrames;


        public TimeTableCell( String parts_name )
        {
            InitializeComponent();

            strPartsName = parts_name;

            clsKeyFrames = new List<TimeTableCellKeyFrameLeaf>();
            clsKeyFrames.Clear();

            // 高さ
            Height = 24;
            // The row and its drawing grid share a fixed height of 24, the same value as
            // PartsNameTreeNode.CELL_HEIGHT.
            PartsGrid.Height = 24;
        }

        /// <summary>
        /// Only empties the list; shapes that are already drawn stay until the next Update.
        /// </summary>
        public void ClearKeyFrames()
        {
            clsKeyFrames.Clear();
        }

        /// <summary>
        /// A frame that is not yet listed gets a new leaf with all five flags. A listed frame has
        /// its four kind flags overwritten, keeps its earlier disable flag, and is removed once all
        /// four kind flags are false. For example, frame 12 with all kind flags false drops an
        /// existing frame-12 leaf. If there is none, it adds a leaf that Update will not draw.
        /// </summary>
        public void SetKeyFrame( uint frame , bool b_bone , bool b_image , bool b_collision , bool b_event , bool b_disable )
        {
            // 旧データ参照
            TimeTableCellKeyFrameLeaf old_data = null;
            // A linear search; the first match is the only one, since a new leaf is added only
            // when no match exists.
            foreach( TimeTableCellKeyFrameLeaf cFrame in clsKeyFrames )
            {
                if( cFrame.Frame == frame )
                {
                    old_data = cFrame;
                    break;                    
                }            
            }

            if( old_data == null )
            {
                // 新規
                TimeTableCellKeyFrameLeaf new_data = new TimeTableCellKeyFrameLeaf();
                new_data.Frame = frame;
                new_data.bBone = b_bone;
                new_data.bImage = b_image;
                new_data.bCollision = b_collision;
                new_data.bEvent = b_event;
                new_data.bDisable = b_disable;
                // 加える
                clsKeyFrames.Add( new_data );
            }
            else
            {
                // 欠損無しなら更新
                old_data.bBone      = b_bone;
                old_data.bImage     = b_image;
                old_data.bCollision = b_collision;
                old_data.bEvent     = b_event;

                // 本当は欠損無しの場合入って来ない想定
                if( old_data.bBone == false && old_data.bImage == false && old_data.bCollision == false && old_data.bEvent == false )
                {
                    // 欠損無しならリストから消す
                    clsKeyFrames.Remove( old_data );
                }
            }

            // ソートする
            clsKeyFrames.Sort();
        }

        // 大本のTimeTableからデータを食らって更新する
        public void Update( double f_parent_grid_width , int max_frame , int current_frame , bool b_view_grid , String current_parts_name)
        {
            // Clearing first makes this a full redraw. Children are added back in draw order: the
            // base, key blocks, the current highlight, the midline, grid lines, and finally the
            // current-frame line.
            PartsGrid.Children.Clear();

            // モーションの最大フレーム数
            fMaxFrame = (float)( max_frame );
            // With fewer than one frame the row is left empty and its width unchanged, but
            // fMaxFrame still takes the new value.
            if( fMaxFrame < 1.0f )
            {
                return;
            }

            // リサイズ
            Width = f_parent_grid_width;

            // ベースの塗りつぶし
            {
                Rectangle base_rect = new Rectangle();
                base_rect.Fill = new SolidColorBrush( Colors.LightGray );
                // ActualWidth and ActualHeight come from the latest layout pass, so they can still
                // reflect the size from before the Width assignment above.
                base_rect.Width = PartsGrid.ActualWidth;
                base_rect.Height = PartsGrid.ActualHeight;
                base_rect.StrokeThickness = 0.0f;

                PartsGrid.Children.Add( base_rect );
            }

            // どの程度の幅か
            float view_unit = (float)( this.ActualWidth ) / fMaxFrame;

            // 色
            Color c1_col = Colors.Red;		    c1_col.A = 255; c1_col.R = 255; c1_col.G = 0;		c1_col.B = 0;
            // Each named color is overwritten channel by channel, so these literal values are what
            // gets drawn. This one comes out as (0, 255, 64), not pure lime.
            Color c2_col = Colors.Lime;     	c2_col.A = 255; c2_col.R = 0;   c2_col.G = 255;	    c2_col.B = 64;
            Color c1_event_col = Colors.Gold;   c1_event_col.A = 255; c1_event_col.R = 255; c1_event_col.G = 192;	    c1_event_col.B = 0;
            Color c2_event_col = Colors.Yellow; c2_event_col.A = 255; c2_event_col.R = 255; c2_event_col.G = 255;	    c2_event_col.B =   0;
            Color disable_col = Colors.MediumBlue; disable_col.A = 255; disable_col.R = 0; disable_col.G = 0; disable_col.B = 192;


            // キーフレーム描画
            foreach( TimeTableCellKeyFrameLeaf cLeaf in clsKeyFrames )
            {
                float frame = (float)(cLeaf.Frame);

                // フレーム１はこの幅内
                float x1 = ( frame ) * view_unit;
                // Each frame owns a slot one view_unit wide, which is the row width divided by the
                // frame count. With a 600-wide row and 60 frames the unit is 10, so frame 5 spans
                // x 50 to 60.
                float x2 = ( frame + 1.0f ) * view_unit;

                // These values split the row into four bands. A height of 24 gives starts at 0, 6,
                // 12 and 18 and ends at 6, 12, 18 and 24.
                float[] y1 = new float[]{ 0.0f , (float)( this.ActualHeight ) / 4.0f * 1.0f , (float)(this.ActualHeight) / 4.0f * 2.0f , (float)(this.ActualHeight) / 4.0f * 3.0f };
                float[] y2 = new float[]{ (float)( this.ActualHeight ) / 4.0f * 1.0f , (float)(this.ActualHeight) / 4.0f * 2.0f , (float)(this.ActualHeight) / 4.0f * 3.0f , (float)(this.ActualHeight) / 4.0f * 4.0f }; 

                // 段数全体に差異があるか
                bool[] bEnable = new bool[]{ cLeaf.bBone , cLeaf.bImage , cLeaf.bCollision , cLeaf.bEvent };
                // A leaf with none of the four kinds set draws nothing.
                bool bAnyEnableInDepth = bEnable[0] || bEnable[1] || bEnable[2] || bEnable[3];

                // 現在のフレームにあるならちょっと色を変えよう
                Color target_col = new Color();
                // Disabled takes priority over every other state. Otherwise the current frame gets
                // lime or yellow and other frames get red or gold, with the yellow family marking
                // event keys.
                if( cLeaf.bDisable == true )
                {
                    target_col = disable_col;
                }
                else
                {
                    if( cLeaf.Frame == current_frame )
                    {
                        if( cLeaf.bEvent == false )
                        {
                            target_col = c2_col;
                        }
                        else
                        {
                            target_col = c2_event_col;                        
                        }
                    }
                    else
                    {
                        if( cLeaf.bEvent == false )
                        {
                            target_col = c1_col;
                        }
                        else
                        {
                            target_col = c1_event_col;
                        }
                    }
                }

                // Only d = 0 runs, so each block reaches from the top band's start to the bottom
                // band's end, which is the full row height.
                for( int d = 0 ; d < 1 ; d++ )
                {
                    // 1個でも差があるなら描く
                    if( bAnyEnableInDepth == true )
                    {
                        Polygon polygon = new Polygon();

                        // 4点 x2,y1 反時計回り
                        Point p0 = new Point( (int)(x1) , (int)(y1[d]) );
                        // Coordinates are truncated to whole units, so with a unit of 10.5, frame
                        // 5 covers x 52 to 63.
                        Point p1 = new Point( (int)(x2) , (int)(y1[d]) );
                        Point p2 = new Point( (int)(x2) , (int)(y2[3]) );
                        Point p3 = new Point( (int)(x1) , (int)(y2[3]) );

                        // 登録
                        PointCollection points = new PointCollection();
                        points.Add( p0 );
                        points.Add( p1 );
                        points.Add( p2 );
                        points.Add( p3 );

                        // ポリゴンに登録
                        polygon.Points = points;

                        // ブラシ
                        polygon.Fill = new SolidColorBrush( target_col );

                        // 段数全体に差異があるかだけで判別
                        // ４重なってるのは気にしない。
                        polygon.Width = PartsGrid.ActualWidth;
                        polygon.Height = PartsGrid.ActualHeight;
                        polygon.StrokeThickness = 0.0f;

                        // 登録
                        PartsGrid.Children.Add( polygon );
                    }
                }
            }

            // カレントの強調
            {
                // The current frame gets a half-transparent white cover over its whole slot. It is
                // drawn above the key blocks, so they look lighter there.
                float current_x1 = ( current_frame + 0 ) * view_unit;
                float current_x2 = ( current_frame + 1 ) * view_unit;

                Polygon polygon = new Polygon();

                // 4点
                Point p0 = new Point( (int)current_x1 , 0 );
                Point p1 = new Point( (int)current_x2 , 0 );
                Point p2 = new Point( (int)current_x2 , (int)(this.ActualHeight) );
                Point p3 = new Point( (int)current_x1 , (int)(this.ActualHeight) );

                // 登録
                PointCollection points = new PointCollection();
                points.Add( p0 );
                points.Add( p1 );
                points.Add( p2 );
                points.Add( p3 );

                // ポリゴンに登録
                polygon.Points = points;

                // ブラシ
                Color cur_col = new Color();
                cur_col.A = 128;
                cur_col.R = 255;
                cur_col.G = 255;
                cur_col.B = 255;
                polygon.Fill = new SolidColorBrush( cur_col );

                // 段数全体に差異があるかだけで判別
                // ４重なってるのは気にしない。
                polygon.Width = PartsGrid.ActualWidth;
                polygon.Height = PartsGrid.ActualHeight;
                polygon.StrokeThickness = 0.0f;

                // 登録
                PartsGrid.Children.Add( polygon );
            }
            // ライン
            {
                Color grid_col = new Color();
                grid_col.A = 255;
                grid_col.R = 0;
                grid_col.G = 0;
                grid_col.B = 0;

                // 名前の背景
                {
                    float x1 = 0;
                    float x2 = (float)ActualWidth;
                    float y = (float)(ActualHeight*0.5f);

                    // 四角い線
                    Line line = new Line();
                    line.X1 = (int)(x1);
                    line.Y1 = (int)(y);
                    line.X2 = (int)(x2);
                    line.Y2 = (int)(y);

                    line.Stroke = new SolidColorBrush( grid_col );

                    PartsGrid.Children.Add( line );
                }

                // グリッド
                if( b_view_grid
                    )
                {
                    Color col = new Color();
                    col.A = 96;
                    col.R = 0;
                    col.G = 0;
                    col.B = 0;

                    // Frames 0 through max_frame inclusive are visited. A 60-frame row therefore
                    // gets lines at frames 0, 10 and so on up to 60, with the last line at the
                    // right edge.
                    for( uint i = 0 ; i <= max_frame ; i++ )
                    {
                        // 10単位で表示
                        if( i % 10 == 0 )
                        {
                            // Inside this branch the condition is always true, so each grid line
                            // drawn gets alpha 240.
                            col.A = (byte)( ( i % 10 == 0 ) ? ( 96+144 ) : ( 96 ) );

                            {
                                float x1 = view_unit * i;
                                float x2 = view_unit * i;
                                float y1 = 0;
                                float y2 = (float)( ActualHeight );

                                // 四角い線
                                Line line = new Line();
                                line.X1 = (int)(x1);
                                line.Y1 = (int)(y1);
                                line.X2 = (int)(x2);
                                line.Y2 = (int)(y2);

                                line.Stroke = new SolidColorBrush( col );

                                PartsGrid.Children.Add( line );
                            }
                        }
                    }
                }
            }

            // カレントライン
            UpdateOnlyCurrentFrame( current_frame , false);
        }

        /// <summary>
        /// Draws the black current-frame marker. When any children exist and b_update_line is true,
        /// it first removes the last child unconditionally, which relies on the marker being last,
        /// as Update leaves it. Update passes false because it has just cleared the grid.
        /// </summary>
        public void UpdateOnlyCurrentFrame( int current_frame , bool b_update_line = true )
        {
            // 上書きでなく消して追加
            if( PartsGrid.Children.Count > 0 )
            {
                if( b_update_line )
                {
                    PartsGrid.Children.RemoveAt( PartsGrid.Children.Count - 1 );
                }
            }

            // どの程度の幅か
            float view_unit = (float)( this.ActualWidth ) / fMaxFrame;

            // ライン
            {
                Color col = new Color();
                col.A = 255;
                col.R = 0;
                col.G = 0;
                col.B = 0;

                // The half-unit offset centres the line in its slot; with a unit of 10, frame 5
                // puts it at x 55.
                float x = view_unit * current_frame + view_unit * 0.5f;
                float y1 = 0;
                float y2 = (float)( ActualHeight );

                // 四角い線
                Line line = new Line();
                line.X1 = (int)(x);
                line.Y1 = (int)(y1);
                line.X2 = (int)(x);
                line.Y2 = (int)(y2);

                line.Stroke = new SolidColorBrush( col );

                PartsGrid.Children.Add( line );
            }
        }

        private void Loaded_TimeTableCell(object sender, RoutedEventArgs e)
        {
            // Draws a placeholder one-frame row with frame 0 current and no grid, until the owner
            // calls Update with real values.
            Update( 0.0f, 1, 0, false, "");
        }

        private void Click_Cell(object sender, MouseButtonEventArgs e)
        {
            Point pos = e.GetPosition( this );
            // The position is sent as a fraction of the row width; for example, x 150 on a
            // 600-wide row gives 0.25.
            double pos_frac = pos.X / this.ActualWidth;

            // The App instance must be stored under APP_INSTANCE, with its time table window set,
            // before any click.
            App cApp = (App)Application.Current.Properties["APP_INSTANCE"];

            cApp.refTimeTableWindow.MouseDownAtCell( pos_frac , this.strPartsName );
        }

        // マウスが上に来てドラッグしているとき
        private void Mouse_Move(object sender, MouseEventArgs e)
        {
            // While the left button is held, every move repeats the click report, so dragging
            // across the row sends a stream of positions.
            if( e.LeftButton == MouseButtonState.Pressed )
            {
                Point pos = e.GetPosition( this );
                double pos_frac = pos.X / this.ActualWidth;

                App cApp = (App)Application.Current.Properties["APP_INSTANCE"];
                cApp.refTimeTableWindow.MouseDownAtCell( pos_frac , this.strPartsName );
            }
        }
    }
}
