/*
 * A property-grid node that wraps a dynamic Lua spherical-camera object. Each getter reads one
 * value from that object, and each setter writes one value and then calls applyCameraParam. The
 * activation property binds the controlled camera to the app's active camera and starts or stops
 * updates. The parameterless constructor does not set mLua or mLuaObject itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
	[DefaultProperty("SphericalCameraNode"),
	TypeConverter(typeof(ExpandableObjectConverter))]
	public class SphericalCameraNode : EffectNode
	{
		#region Constructor(s)

		/// <summary>
		/// If the Lua object already reports active, the constructor repeats what activation does:
		/// it rebinds the control camera and starts updates, so the node drives the camera at once.
		/// </summary>
		public SphericalCameraNode(dynamic lua,dynamic luaObject)
		{
			this.mLua = lua;
			this.mLuaObject = luaObject;
			if ((bool)mLuaObject.isSphericalActive())
			{
				mLuaObject.setControlCamera(mLuaObject.getActivateCamera(this.mLua.app));
				mLuaObject.startUpdate();
			}
		}

		public SphericalCameraNode()
			: base()
		{
		}
		#endregion
		[CategoryAttribute("SphericalCameraNode"), DescriptionAttribute("")]

		public Boolean 激活这个相机
		{
			get
			{
				// The cast is needed because the dynamic call returns an untyped value.
				return (Boolean)mLuaObject.isSphericalActive();
			}

			set
			{
				// The rebind runs before the flag changes on both branches, so turning the camera
				// off also binds it to the current active camera first.
				mLuaObject.setControlCamera(mLuaObject.getActivateCamera(this.mLua.app));

				mLuaObject.setSphericalActive(value);
				if(value)
					mLuaObject.startUpdate();
				else
					mLuaObject.stopUpdate();
				
			}
		}

		[CategoryAttribute("SphericalCameraNode"), DescriptionAttribute("半径，离原点的距离，一般是一个正数")]
		[PropertyId(500)]
		public float 球面坐标半径
		{
			get
			{
				// getSpherical packs radius, longitude and latitude into x, y and z, and the three
				// spherical getters read those components.
				return (float)mLuaObject.getSpherical().x;
			}

			set
			{
				// The value goes through without range checks. Without applyCameraParam the change
				// would only be stored on the Lua object.
				mLuaObject.setSphericalRadius(value);
				mLuaObject.applyCameraParam();
			}
		}

		[CategoryAttribute("SphericalCameraNode"), DescriptionAttribute("经度，0~360，0代表正前方，180代表正后方")]
		[PropertyId(501)]
		public float 球面坐标经度
		{
			get
			{
				return (float)mLuaObject.getSpherical().y;
			}

			set
			{
				mLuaObject.setSphericalLon(value);
				mLuaObject.applyCameraParam();
			}
		}

		[CategoryAttribute("SphericalCameraNode"), DescriptionAttribute("纬度，90代表水平位置，180代表底，0代表顶")]
		[PropertyId(502)]
		public float 球面坐标纬度
		{
			get
			{
				return (float)mLuaObject.getSpherical().z;
			}

			set
			{
				mLuaObject.setSphericalLat(value);
				mLuaObject.applyCameraParam();
			}
		}

		[CategoryAttribute("SphericalCameraNode"), DescriptionAttribute("相机观察点X轴的偏移量")]
		[PropertyId(503)]
		public float 相机中心点X偏移
		{
			get
			{
				// The x, y and z offset components back the three offset properties.
				return (float)mLuaObject.getOffset().x;
			}

			set
			{
				mLuaObject.setOffsetX(value);
				mLuaObject.applyCameraParam();
			}
		}

		[CategoryAttribute("SphericalCameraNode"), DescriptionAttribute("相机观察点Y轴的偏移量")]
		[PropertyId(504)]
		public float 相机中心点Y偏移
		{
			get
			{
				return (float)mLuaObject.getOffset().y;
			}

			set
			{
				mLuaObject.setOffsetY(value);
				mLuaObject.applyCameraParam();
			}
		}

		[CategoryAttribute("SphericalCameraNode"), DescriptionAttribute("相机观察点Z轴的偏移量")]
		[PropertyId(505)]
		public float 相机中心点Z偏移
		{
			get
			{
				return (float)mLuaObject.getOffset().z;
			}

			set
			{
				mLuaObject.setOffsetZ(value);
				mLuaObject.applyCameraParam();
			}
		}

		[CategoryAttribute("SphericalCameraNode"), DescriptionAttribute("相机广角Fovy")]
		[PropertyId(506)]
		public float 相机广角
		{
			get
			{
				return (float)mLuaObject.getFieldOfView();
			}

			set
			{
				mLuaObject.setFieldOfView(value);
				mLuaObject.applyCameraParam();
			}
		}

		[CategoryAttribute("SphericalCameraNode"), DescriptionAttribute("")]
		public float 相机近裁面
		{
			get
			{
				return (float)mLuaObject.getNearPlane();
			}

			set
			{
				mLuaObject.setNearPlane(value);
				mLuaObject.applyCameraParam();
			}
		}

		[CategoryAttribute("SphericalCameraNode"), DescriptionAttribute("")]
		public float 相机远裁面
		{
			get
			{
				return (float)mLuaObject.getFarPlane();
			}

			set
			{
				mLuaObject.setFarPlane(value);
				mLuaObject.applyCameraParam();
			}
		}

	}
}
