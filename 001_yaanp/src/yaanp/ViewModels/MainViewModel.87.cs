/*
 * Handles drive-point connections for structure stability analysis on a Telerik diagram. For a
 * connection, it finds the source and target connection points whose connector has the same Tag,
 * converts them to document coordinates and writes a displacement into the matching DrivePointData
 * from the MainModel singleton. ExecDrivePoint then reruns the spring-system analysis on the whole
 * network. ConnectionPointChanged undoes a reroute whose angle changes by more than 10; otherwise
 * it stores the new horizontal offset. MainDrivePointConnection must be set before these methods
 * run, because they read its Diagram and DataContext.
 */
using AnpLib;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Jace;
using LicenseHelper;
using Newtonsoft.Json;
using NPOI.SS.Formula;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls;
using yaanp.DataStructures;
using yaanp.Models;
using Application = System.Windows.Application;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region public fields and props

        /// <summary>
        /// Every read returns the shared MainModel.Instance, so all view models see the same model
        /// state.
        /// </summary>
        public MainModel MainModel { get { return MainModel.Instance; } }

        // 动力点正在运动的连接
        public RadDiagramConnection MainDrivePointConnection { get; set; }

        #endregion

        #region private
        String EXEName
        {
            get
            {
                // Returns the full module path of the first process whose module name contains
                // "yaanp.exe"; if none matches, indexing the empty list throws.
                return (from p in Process.GetProcesses()
                        where p.MainModule.ModuleName.Contains("yaanp.exe")
                        select p.MainModule.FileName).ToList()[0];
            }
        }


        /// <summary>
        /// 使容器适应其子元素的大小
        /// </summary>
        /// <param name="cs"></param>
        private void FitToChildrenOfContainerShape(RadDiagramContainerShape cs)
        {
            // An empty container is left unchanged; only a container with children is resized
            // around them.
            if (cs.Children.Count == 0) return;

            cs.FitToChildren();
        }

        #endregion


        #region 在结构稳定性中的方法

        double Distance(Point p1, Point p2)
        {
            // Euclidean distance, e.g. (0,0) and (3,4) give 5.
            return Math.Sqrt(
                Math.Pow(p1.X - p2.X, 2.0) + Math.Pow(p1.Y - p2.Y, 2.0));
        }

        void ExecDrivePoint(RadDiagramConnection conn, Point pt)
        {
            SourceShapeConnectionPoint scp = null;
            TargetShapeConnectionPoint tcp = null;

            // If no connection point carries this connection's Tag, scp or tcp stays null and the
            // next lines throw.
            SetScpTcp(out scp, out tcp, conn);

            Point docPoint1 = conn.Diagram.PointToDocument(scp.TransformedPoint);
            Point docPoint2 = conn.Diagram.PointToDocument(tcp.TransformedPoint);


            Rect rect1 = scp.AttachedShape.ActualBounds;
            Rect rect2 = tcp.AttachedShape.ActualBounds;


            // curDist / fullDist is how far pt lies along the connection, measured from the source
            // end.
            double curDist = Distance(docPoint1, pt);
            double fullDist = Distance(docPoint1, docPoint2);

            string src = scp.AttachedShape.DataContext as string;
            string dst = tcp.AttachedShape.DataContext as string;

            // The drive point is looked up by the source shape text, the target shape text and
            // MainDrivePointConnection's text, not conn's.
            DrivePointData dpd =
                this.MainModel.GetADrivePointData(src, dst, MainDrivePointConnection.DataContext as string);

            // Displacement is the change from the stored fraction, in document units, e.g.
            // fullDist 200, curDist 50, CurValue 0.1 gives (0.25 - 0.1) * 200 = 30.
            dpd.DisplacementLength = ((curDist / fullDist) - dpd.CurValue) * fullDist;



            // The analysis runs only after the displacement is stored, so it sees the new value.
            SpringSystemStableAnalyze ssa = new SpringSystemStableAnalyze(MainModel.Instance.NetWorkModel);
            ssa.ExecAnalyze();

        }

        #endregion

        #region 结构稳定性分析中用到的方法

        /// <summary>
        /// 获取一个连接的连接点
        /// </summary>
        /// <param name="scp"></param>
        /// <param name="tcp"></param>
        /// <param name="conn"></param>
        private void SetScpTcp(out SourceShapeConnectionPoint scp, out TargetShapeConnectionPoint tcp,
            RadDiagramConnection conn)
        {
            scp = null;
            tcp = null;
            // Tag is compared with object ==, which is reference equality; if several points
            // match, the last one wins.
            foreach (
                SourceShapeConnectionPoint point in
                    ((conn.Source)).ConnectionPoints.Where(p => p is SourceShapeConnectionPoint))
                if ((point.AssociatedConnector as RadDiagramConnection).Tag == conn.Tag)
                    scp = point;

            foreach (
                TargetShapeConnectionPoint point in
                    ((conn.Target)).ConnectionPoints.Where(p => p is TargetShapeConnectionPoint))
                if ((point.AssociatedConnector as RadDiagramConnection).Tag == conn.Tag)
                    tcp = point;
        }

        /// <summary>
        /// 根据两个连接点之间的距离计算一个位移
        /// </summary>
        /// <param name="scp"></param>
        /// <param name="tcp"></param>
        /// <param name="dt">Drivepoint txt</param>
        /// <returns></returns>
        private DrivePointData GetDrivePointData(SourceShapeConnectionPoint scp, TargetShapeConnectionPoint tcp,
            String dt)
        {
            Point docPoint1 = MainDrivePointConnection.Diagram.PointToDocument(scp.TransformedPoint);
            Point docPoint2 = MainDrivePointConnection.Diagram.PointToDocument(tcp.TransformedPoint);

            string src = scp.AttachedShape.DataContext as string;
            string dst = tcp.AttachedShape.DataContext as string;


            DrivePointData dpd = MainModel.Instance.GetADrivePointData(src, dst, dt);

            // Only the horizontal offset is used, e.g. source X 100 and target X 160 give 60.
            dpd.DisplacementLength = (docPoint2.X - docPoint1.X);

            return dpd;
        }

        /// <summary>
        /// 一个连接的一个连接点发生改变，更新该连接的变量
        /// 1）连接的总长度
        /// 2）连接的偏转角度
        /// </summary>
        /// <param name="oldScp"></param>
        /// <param name="oldTcp"></param>
        /// <param name="newScp"></param>
        /// <param name="newTcp"></param>
        /// <param name="diagram"></param>
        private void ConnectionPointChanged(SourceShapeConnectionPoint oldScp, TargetShapeConnectionPoint oldTcp,
            SourceShapeConnectionPoint newScp, TargetShapeConnectionPoint newTcp, RadDiagram diagram)
        {
            SourceShapeConnectionPoint scp, oldscp;
            TargetShapeConnectionPoint tcp, oldtcp;
            oldscp = oldScp;
            oldtcp = oldTcp;
            // The current points are found again from the diagram's selected connection.
            SetScpTcp(out scp, out tcp, diagram.SelectedItem as RadDiagramConnection);

            String src = scp.AttachedShape.DataContext as string;
            String dst = tcp.AttachedShape.DataContext as string;

            double oldAngle, newAngle;
            oldAngle = NetExtension.AngleToBottomHorizontal(oldscp.TransformedPoint, oldtcp.TransformedPoint);
            newAngle = NetExtension.AngleToBottomHorizontal(scp.TransformedPoint, tcp.TransformedPoint);

            // For example, an old angle of 30 and a new one of 45 differ by 15, so the connection
            // is reset and nothing is stored.
            if (Math.Abs(oldAngle - newAngle) > 10)
            {
                YaanpMessageBox.Show("偏移角度太大,此连接已恢复为之前的连接", "提示", YaanpMessageBox.ButtonsType.Ok);

                ResetItem(src, dst);
                return;
            }
            // Finds the connections in the current network's path list whose end shapes carry the
            // same source and target text.
            var cr =
                from item in MainModel.Instance.RadDiagramConnectionPath[MainModel.Instance.NetWorkModel.NetWorkName]
                where item.Source.DataContext as string == src && item.Target.DataContext as string == dst
                select item;
            if (cr.Count() > 0)
            {
                RadDiagramConnection rdc = cr.First() as RadDiagramConnection;

                rdc.UpdateLayout();

                System.Windows.Point docPoint1 = MainDrivePointConnection.Diagram.PointToDocument(scp.TransformedPoint);
                System.Windows.Point docPoint2 = MainDrivePointConnection.Diagram.PointToDocument(tcp.TransformedPoint);
                // Stores the new horizontal offset between the current end points as this drive
                // point's displacement.
                this.MainModel.SetDpd(src, dst,
                    MainDrivePointConnection.DataContext as string, docPoint2.X - docPoint1.X);
            }


        }

        #endregion
    }

}
