/*
 * BaseData holds one chart data point: its name, cluster and network names, a y value, a distance
 * along the X axis, a cluster value, a brush and a cluster index. Only Color and ClusterType raise
 * PropertyChanged. Points are ordered by Val, ascending through CompareTo and BaseAscentComparer
 * or descending through BaseDescentComparer, and ToString shows the network name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using FensaZa.Annotations;

namespace FensaZa
{
	public partial class BaseData:INotifyPropertyChanged, IComparable
	{
		private string _name;// 原始数据名称
		private double _val;// 数值，当原始数据在y轴方向的值
		private double _valXAxis; // 从图表X轴起点到数据在X轴方向的距离
		private double _valOfCluster; // 当前簇属性的值。
		private Brush _color; // 颜色
		private int _clusterIndex; // 簇索引
		private string _clusterName;// 簇名称
		private string _networkName;

        /// <summary>
        /// clusterType is stored as the cluster index; valOfCluster defaults to -1 and color to
        /// null.
        /// </summary>
        public BaseData(string name, string clusterName, string networkName, double val, double valOfCluster = -1, Brush color = null, int clusterType = 0, double valXAxis = 0)
		{
			_clusterName = clusterName;
			_name = name;
			_color = color;
			_valOfCluster = valOfCluster;
			_networkName = networkName;
			_clusterIndex = clusterType;
			_val = val;
			_valXAxis = valXAxis;
		}

		/// <summary>
		/// A copy of this data point (without the change listeners).
		/// </summary>
		public object Clone()
		{
			// The same Brush reference is passed on, so the copy and the original share one brush
			// object.
			return new BaseData(_name, _clusterName, _networkName, _val, _valOfCluster, _color, _clusterIndex, _valXAxis);
		}

		public string RepresentativeName {
			get {
				// A null or whitespace-only name such as "  " yields "", while a non-blank name is
				// returned untrimmed.
				if (_name != null && _name.Trim().Length>0)
					return _name;
				return "";
			}

		}
		public string ElementName {
			get { return _name; }
		}

		/// <summary>
		/// 簇名称
		/// </summary>
		public string ClusterName {
			get { return _clusterName; }
		}

		public string NetworkName {
			get { return _networkName; }
		}

		public double XAxisVal {
			get { return _valXAxis; }
			set { _valXAxis = value; }
		}

		public double Val {
			get { return _val; }
			// Val, XAxisVal and ValOfCluster change silently, raising no PropertyChanged.
			set {
				_val = value;
			}
		}

		public string ValString {
			get {
				// Four decimal places, e.g. 0.5 gives "0.5000" with the current culture's
				// separator.
				return _val.ToString("F4");
			}
		}

		public double ValOfCluster {
			get { return _valOfCluster; }
			set {
				_valOfCluster = value;
			}
		}

		public Brush Color {
			get { return _color; }
			set {
				_color = value;
				OnPropertyChanged("Color");
			}
		}

		public int ClusterType {
			get { return _clusterIndex; }
			set {
				_clusterIndex = value;
				OnPropertyChanged("ClusterType");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Copying to a local keeps the handler from turning null between the check and the
			// call.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

        public int CompareTo(object obj)
		{
			var inst = obj as BaseData;
			// A null or non-BaseData argument leaves inst null, so reading Val throws
			// NullReferenceException.
			double compVal = inst.Val;
			// The final else is reached only when a NaN is involved, which then counts as equal.
			if (_val > compVal)
				return 1;
			else if (_val == compVal)
				return 0;
			else if (_val < compVal)
				return -1;
			else
				return 0;
		}


		public override string ToString()
		{
			return NetworkName;
		}
	}

	public class BaseDescentComparer : IComparer<BaseData>
	{
		public int Compare(BaseData x, BaseData y)
		{
			if (x == null || y == null)
				throw new ArgumentException("Object comparing is not a BaseData instance!");

			// Larger values sort first, e.g. 3 against 1 gives -1.
			if (x.Val > y.Val)
				return -1;
			else if (x.Val < y.Val)
				return 1;
			else
				return 0;
		}
	}

	public class BaseAscentComparer : IComparer<BaseData>
	{
		public int Compare(BaseData x, BaseData y)
		{
			if (x == null || y == null)
				throw new ArgumentException("Object comparing is not a BaseData instance!");

			if (x.Val > y.Val)
				return 1;
			else if (x.Val < y.Val)
				return -1;
			else
				return 0;
		}
	}
}
