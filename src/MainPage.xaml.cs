using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Phone;
using Microsoft.Phone.Controls;
using System.Windows.Media.Media3D;
using Microsoft.Devices.Sensors;
using Microsoft.Phone.Shell;

namespace ZensaTor
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
            Images = new List<myImage>();
			ObderioFunctions.SetupGradients(ref myHorizGrad, ref myVertGrad);
			RectangleGeometry clipBounds = new RectangleGeometry();
			clipBounds.Rect = new Rect(0,0,800,391);   //Make sure 50<Y<441 (because it's a 480*800 display)
			Viewport.Clip = clipBounds;
			SetupImages();
			// Button marks mouse-up as handled. Passing true for handledEventsToo still delivers
			// it here.
			SensorButton.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(SensorButton_MouseLeftButtonUp), true);
			
			UserPanel.ManipulationDelta += (s,e) => CameraFoVAdjust(s,e);
            UserPanel.ManipulationCompleted += (s,e) => CameraFoVAdjust_Completed(s,e);
			Viewport.MouseLeftButtonDown += new MouseButtonEventHandler(CameraDragDown);
			Viewport.MouseMove += new MouseEventHandler(CameraDragMove);
			Viewport.MouseLeftButtonUp += new MouseButtonEventHandler(CameraDragUp);
			
			CompositionTarget.Rendering += (s,e) => Draw();
			
			// This runs after the constructor returns, so the images exist in the tree before
			// thumbnails are snapshotted from them.
			Dispatcher.BeginInvoke(() =>
            {
                InitializeImagesMenu();
            });
        } 

		private List<myImage> Images;
		private int LastImageIndex = 3;
		private myImage PickedImage;
		private int ViewRadius = 565;
		private bool ReadyToRender = true;
		private bool sensorOn = false;
		
		private bool ViewportIsCaptured = false;      //Some replacements for Mouse.Captured
		private bool isAdjustingFoV = false;
		private double clickedViewportXPosition = 0.0f;
		private double clickedViewportYPosition = 0.0f;
		private double clickedViewportXPosition_even = 0.0f;
		private double clickedViewportYPosition_even = 0.0f;
		private double clickedViewportXPosition_odd = 0.0f;
		private double clickedViewportYPosition_odd = 0.0f;
		private double CameraAngleX = 0.0f;
		private double CameraAngleY = 0.0f;
		private double FieldOfView = 60;
		
		private int DragMoveCount = 0;
		private double TargetCameraAngleX = 0.0f;
		private double TargetCameraAngleY = 0.0f;
		private double TargetFieldOfView = 60;
		private double TargetCameraAdjustRate = 0.087;       	//To help the camera zoom smoothly and make it inter-splined between two values
		private double TargetCameraAngleMoveRate = 0.0024;   	//To help the camera move with the correct transition and at the correct speed
		private double currentCameraXPosition = 0.0f;			//More variables for the smoother motion
		private double currentCameraYPosition = 0.0f;			
			
		private LinearGradientBrush myHorizGrad = new LinearGradientBrush();
		private LinearGradientBrush myVertGrad = new LinearGradientBrush();
		private Accelerometer accelerometer = null;
		private double initialAccelerometerValue = 99;
		
		#region Core 3d Algortihms
		private void SetupImages()
		{
			//Generate movie frames
			LastImageIndex = 3;
			// With LastImageIndex = 3 the loop loads 0.JPG through 3.JPG, four images. Every loop
			// over Images uses <= LastImageIndex, and the hard-coded rotations below address
			// indices 0 to 3.
			for(int i = 0; i <= LastImageIndex; i++)
			{
				Image image = new Image();
				image.Source = new BitmapImage(new Uri(String.Format("Images/{0}.JPG", i), UriKind.Relative));
				image.Stretch = Stretch.Fill;
				image.Width = 640f;
				image.Height = 480f;
				image.CacheMode = new BitmapCache();
				
				var canvasPart = new Canvas();
				canvasPart.Children.Add(image);
				Images.Add
					(new myImage
					 {
					 	Element = canvasPart,
					 	RotateX = 0f,
					 	RotateY = 0f,
					 	RotateZ = 0f,
					 	Scale = 1f
					 });
				Viewport.Children.Add(Images.Last().Element);
			}
			
			//Manually set the rotations
			Images.ElementAt(0).RotateX = -0.0852252252252252;
			Images.ElementAt(0).RotateY = 2.08441441441441;
			Images.ElementAt(0).RotateZ = 0.0175;
			Images.ElementAt(1).RotateX = 0.147193653830822;
		    Images.ElementAt(1).RotateY = 2.58710356374073;
			Images.ElementAt(1).RotateZ = 0f;
			Images.ElementAt(2).RotateX = -0.184373754285259;
		    Images.ElementAt(2).RotateY = 2.63720561269234;
			Images.ElementAt(2).RotateZ = 0f;
			Images.ElementAt(3).RotateX = -0.191591325839113;
		    Images.ElementAt(3).RotateY = 3.17587977357889;
			Images.ElementAt(3).RotateZ = -0.0175;
			
			UpdateImageMatrices();
		}

        private void Draw()
        {
			if(ReadyToRender)
			{
				Matrix3D cameraLookAtTransform 	= ObderioFunctions.lookAtMatrix(0,0,-1, 0,0,0);
				Matrix3D pers 					= ObderioFunctions.perspectiveFieldOfViewMatrix(ObderioFunctions.Degree2Radians(FieldOfView), Viewport.Width/Viewport.Height, 1, 1000);
				Matrix3D vptrMatrix			 	= ObderioFunctions.viewportTransformationMatrix(Viewport.Width, Viewport.Height);
				
				cameraLookAtTransform *= ObderioFunctions.rotationYMatrix(CameraAngleX);
				cameraLookAtTransform *= ObderioFunctions.rotationXMatrix(CameraAngleY);
				
				double fovDelta = TargetFieldOfView - FieldOfView;
				
				#region 'FieldOfView' Camera Zooming...
					if(Math.Abs(fovDelta) >= 1)
					{
						// Each frame closes 14% of the remaining gap to the target FoV. Easing
						// stops once the gap is under 1 degree.
						FieldOfView += fovDelta*(0.14);
						// Both rates scale with the current field of view. At FoV 60 they give
						// 0.01125*sqrt(60) ≈ 0.087 and 60*0.00004 = 0.0024, the same as the field
						// initialisers, so zooming in makes dragging slower and finer.
						TargetCameraAdjustRate = 0.01125 * Math.Sqrt(FieldOfView);
						TargetCameraAngleMoveRate = FieldOfView*(0.00004);
					}		
				#endregion
				
				#region 'CameraAngleX' and 'CameraAngleY' Camera Motion...
					// Easing toward the target angles only runs during the first 15 move events of
					// a drag. After that, CameraDragMove writes the angles directly.
					if(ViewportIsCaptured && !sensorOn && (DragMoveCount < 15))
					{
						double camXDelta = TargetCameraAngleX - CameraAngleX;
						double camYDelta = TargetCameraAngleY - CameraAngleY;
						
						if( (Math.Abs(camXDelta) >= 0.01) || (Math.Abs(camYDelta) >= 0.01) )
						{
							CameraAngleX += camXDelta * TargetCameraAdjustRate;
							CameraAngleY += camYDelta * TargetCameraAdjustRate;
							
							// Pitch is held within ±0.785 rad, roughly a quarter turn. The target
							// is clamped too, or the easing would keep pushing past the limit
							// every frame.
							if(CameraAngleY > (0.785))
							{
								CameraAngleY = 0.785;
								TargetCameraAngleY = 0.785;
							}
							else if(CameraAngleY < -(0.785))
							{
								CameraAngleY = -0.785;
								TargetCameraAngleY = -0.785;
							}
						}
						else
						{
							if(System.Math.Abs(camXDelta) < 0.01 && System.Math.Abs(camYDelta) < 0.01 && System.Math.Abs(fovDelta) < 1)
							{
								// If capture cannot be taken, the finger has left the screen, so
								// the view settles into its blended still state.
								if(!Viewport.CaptureMouse())
								{
									Blend();
								}
							}
						}
					}
				#endregion
				
				for(int i = 0; i <= LastImageIndex; i++)
				{
					var item = Images.ElementAt(i);
					// The delta is zero when the camera angle is the negative of the image
					// rotation, which means the camera faces the image head-on.
					double deltaX = CameraAngleX + item.RotateY;  //Finds the delta angle for the picked image
					double deltaY = CameraAngleY + item.RotateX;  //Finds the delta angle for the picked image
							
					#region 'deltaX' and 'deltaY' Camera Snapping...
						if((!ViewportIsCaptured && !sensorOn) && item == PickedImage)
						{
							if((Math.Abs(deltaX) >= 0.01) || (Math.Abs(deltaY) >= 0.01))    //Animates the image back to the camera
							{
								if(deltaX <= System.Math.PI)
								{
									// Each frame removes 15% of the remaining offset, so the
									// camera glides onto the picked image. The snap stops once
									// both deltas are under 0.01.
									CameraAngleX -= deltaX*(0.15);
								}
								else if(deltaX > System.Math.PI)
								{
									CameraAngleX += deltaX*(0.15);
								}
								
								if(deltaY <= System.Math.PI)
								{
									CameraAngleY -= deltaY*(0.15);
								}
								else if(deltaY > System.Math.PI)
								{
									CameraAngleY += deltaY*(0.15);
								}
							}
							else                                                      //Stop the animations once the image reaches the camera
							{
								// Blend clears ReadyToRender, so Draw does no more work until an
								// Unblend is called.
								Blend();
							}
						}
					#endregion
						
					// The order is the image's own transform, then camera, then perspective, then
					// viewport. Matrix3D composes left to right as applied to the image.
					var projection = item.finalMatrix * cameraLookAtTransform * pers * vptrMatrix;
					item.Element.Projection = new Matrix3DProjection{ProjectionMatrix = projection};
				}
			}
        }
		
		//Called whenever the RotateX/.../Scale fields are changed
        private void UpdateImageMatrices()
        {
            for(int i = 0; i <= LastImageIndex; i++)
            {
                var value = Images.ElementAt(i);

                Matrix3D transform2 = ObderioFunctions.rotationXMatrix(value.RotateX) * ObderioFunctions.rotationYMatrix(value.RotateY);
                Matrix3D transform2Inv = ObderioFunctions.rotationXMatrix(-value.RotateX) * ObderioFunctions.rotationYMatrix(-value.RotateY);

                //We need to child each image towards the origin
                //We just use the first point randomly
                value.TranslateX = transform2.M31 * (ViewRadius);
                value.TranslateY = transform2.M32 * (ViewRadius);
                value.TranslateZ = transform2.M33 * (ViewRadius);

                Matrix3D transform2Trans = ObderioFunctions.translationMatrix(value.TranslateX, value.TranslateY, value.TranslateZ);
                Matrix3D transform2TransInv = ObderioFunctions.translationMatrix(-value.TranslateX, -value.TranslateY, -value.TranslateZ);

                //Applies matrices in the following order
                // T(640x480->-320x-240) * S(1,-1,1) * Rv * T(Translate) * T * Rz * T(Translate->0) * T(Rv.Inverse) * T(208x155->640x480)
				var finalTransform = Matrix3D.Identity;
                // This centres the 640x480 image on the origin, so later rotations pivot on its
                // middle.
                finalTransform *= ObderioFunctions.translationMatrix(-320d, -240d, 0);    //For scaling purposes
                // The Y axis is flipped because screen Y grows downward while the 3D space's Y
                // grows upward.
                finalTransform *= ObderioFunctions.scaleMatrix(1, -1, 1);                      //For correctly displaying the images
                finalTransform *= transform2;
                finalTransform *= transform2Trans;
                // This translation and the previous one cancel each other out.
                finalTransform *= transform2TransInv;
                finalTransform *= transform2Inv;
				finalTransform *= ObderioFunctions.rotationZMatrix(value.RotateZ);             //For correctly spacing the images while they are rotating
				// transform2Inv is inverted in place, so the next multiply uses its inverse rather
				// than the matrix applied above.
				transform2Inv.Invert();
				finalTransform *= transform2Inv;
				finalTransform *= transform2Trans;
                value.finalMatrix = finalTransform;
            }
        }
		#endregion
		
		#region UI_Handling
		private void Blend()
		{
			// Blend and Unblend also switch rendering. Blended means idle, with no per-frame
			// projection updates.
			ReadyToRender = false;
			foreach(var item in Images)
			{
				var element = item.Element;
				if(element.Visibility == Visibility.Visible)
				{
					((Canvas)element).Children.FirstOrDefault().Opacity = 1.0f;
					((Canvas)element).Children.FirstOrDefault().OpacityMask = myHorizGrad;
					element.OpacityMask = myVertGrad;
				}
			}
		}
		
		private void Unblend()
		{
			ReadyToRender = true;
			foreach(var item in Images)
			{
				var element = item.Element;
				((Canvas)element).Children.FirstOrDefault().OpacityMask = null;
				element.OpacityMask = null;
				((Canvas)element).Children.FirstOrDefault().Opacity = 0.75f;
			}
		}
		
		void SensorButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if(accelerometer == null)
			{
				sensorOn = true;
				Unblend();
				// Idle detection is turned off so the screen doesn't lock while the user steers by
				// tilting only. It is turned back on when the sensor stops.
				PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
				accelerometer = new Microsoft.Devices.Sensors.Accelerometer();
				// Readings come on a worker thread; the handler runs on the UI thread, beside Draw
				accelerometer.ReadingChanged += (s,reading) => Dispatcher.BeginInvoke(() => accelerometer_ReadingChanged(s,reading));
			
				try
				{
					accelerometer.Start();
					SensorButton.Content = "Stop sensor ■";
				}
				catch
				{
					SensorButton.Content = "Error";
				}
			}
			else
			{
				sensorOn = false;
				// 99 marks "no reference yet". The first reading after start becomes the level
				// pitch that later readings are measured against.
				initialAccelerometerValue = 99;
				PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Enabled;
				try
				{
					accelerometer.Stop();
					accelerometer.Dispose();
					accelerometer = null;
					SensorButton.Content = "Start sensor ▼";
				}
				catch
				{
					SensorButton.Content = "Error"; 
				}
				Blend();
			}
		}
		
		void accelerometer_ReadingChanged(object sender, AccelerometerReadingEventArgs e)
		{
			if(accelerometer != null)
			{
				// The first reading is used only as the pitch reference and moves nothing.
				if(initialAccelerometerValue == 99)
				{
					initialAccelerometerValue = e.Z;
				}
				else
				{
					// Yaw turns by side tilt, with its direction taken from the sign of X. Pitch
					// follows the change in Z from the reference reading, at 0.04 rad per unit.
					CameraAngleX -= System.Math.Sign(e.X) * e.Y * 0.04;
					CameraAngleY += (e.Z - initialAccelerometerValue) * 0.04;
					
					if(CameraAngleY > (0.785))
					{
						CameraAngleY = 0.785;
					}
					else if(CameraAngleY < -(0.785))
					{
						CameraAngleY = -0.785;
					}
				}
			}
		}
		
		private void InitializeImagesMenu()
		{
			foreach(myImage item in Images)
			{
				// The gradient masks are cleared first so the snapshot doesn't carry the blend
				// fade into the thumbnail.
				item.Element.OpacityMask = null;
				((Canvas)item.Element).Children.FirstOrDefault().OpacityMask = null;
					
				// Here, we generate a snapshot of the image
				WriteableBitmap wab = new WriteableBitmap(((Canvas)item.Element).Children.FirstOrDefault(), null);
				
				MemoryStream jpegStream = new MemoryStream();
				try
				{
					// The thumbnail is 640*0.18125 = 116 by 480*0.18125 = 87 pixels, which fits
					// the 90-high menu strip.
					wab.SaveJpeg(jpegStream, (int)(640.0f*0.18125f), (int)(480.0f*0.18125f), 0, 100);
					jpegStream.Seek(0,SeekOrigin.Begin);
					
					WriteableBitmap decodedBitmap = PictureDecoder.DecodeJpeg(jpegStream);
					
					Image menuImage = new Image();
					menuImage.Width = (int)(640.0f*0.18125f);
					menuImage.Height= (int)(480.0f*0.18125f);
					menuImage.Source = decodedBitmap;
					menuImage.Margin = new Thickness(0,0,3,0);
					
					//Now with our thumbnail generated, we can set the callbacks and add the image to the UI
					menuImage.MouseLeftButtonDown += (s,e) => myMenuImagePicked(s,e);
					menuImage.MouseLeftButtonUp   += (s,e) => myMenuImageReleased(s,e);
					ImagesMenuStack.Children.Add(menuImage);
				}
				finally
				{
					if(jpegStream != null)
						jpegStream.Dispose();
				}
			}
			
			//Initialize the picked image
			PickedImage = Images.ElementAt(2);
		}
		
		double clickedXPosition;		//This is only used in our UI Handling below
		
		void myMenuImagePicked(object sender, MouseButtonEventArgs e)
		{
			clickedXPosition = e.GetPosition(this).X;
		}
		
		void myMenuImageReleased(object sender, MouseButtonEventArgs e)
		{
			// A finger that moved 160 pixels or more between press and release is taken as
			// scrolling the menu, not as picking an image.
			if(System.Math.Abs(clickedXPosition - e.GetPosition(this).X) < 160)   //If we have a deliberate click, pick the new image and snap camera to it
			{
				ViewportIsCaptured = false;
				// Thumbnails were added in the same order as Images, so the stack index equals the
				// image index.
				var index = ImagesMenuStack.Children.IndexOf((Image)sender);
				if(PickedImage != Images.ElementAt(index))
				{
					PickedImage = Images.ElementAt(index);
				}
				LimitCameraWithinRange();
				
				Unblend();
			}
		}
		
		//When we pick an image, we want to make sure if our camera is pointing in the correct angle slighlty on the left/right of the image. If it's not, then we rotate by 2pi to the shortest direction
		private void LimitCameraWithinRange()
		{
			if(PickedImage != null)
			{
				// The angle is shifted by a full turn so the snap travels the short way round
				// instead of spinning through 2π.
				if( CameraAngleX + PickedImage.RotateY > System.Math.PI )
				{
					CameraAngleX -= 2.0f*System.Math.PI;
				}
				else if( CameraAngleX + PickedImage.RotateY < -System.Math.PI )
				{
					CameraAngleX += 2.0f*System.Math.PI;
				}
			}
		}
		
		void CameraFoVAdjust(object sender, ManipulationDeltaEventArgs me)
        {
			if(me.DeltaManipulation.Scale.X != 0 && me.DeltaManipulation.Scale.Y != 0)
			{
				isAdjustingFoV = true;
				Unblend();
				
				// Pinching out gives Scale > 1 and narrows the FoV, which zooms in. For example,
				// 60 / 1.2 = 50.
				if((TargetFieldOfView <= 100) && (TargetFieldOfView >= 10))
				{
					TargetFieldOfView /= me.DeltaManipulation.Scale.X;
				}
				
				if(TargetFieldOfView > 100)  //to make sure if something goes wrong in the above adjustment, the value doesn't go out of CameraZoomRange bounds
				{
					TargetFieldOfView = 100;
				}
				else if(TargetFieldOfView < 10)
				{
					TargetFieldOfView = 10;
				}
				
				// Targets are pinned to the current angles so a pinch doesn't also start the
				// camera easing somewhere.
				TargetCameraAngleX = CameraAngleX;
				TargetCameraAngleY = CameraAngleY;
			}
			else
			{
				isAdjustingFoV = false;
			}
        }
        
        void CameraFoVAdjust_Completed(object sender, ManipulationCompletedEventArgs me)
        {
            if(isAdjustingFoV)
			{
				isAdjustingFoV = false;
			}
        }
        
        void CameraDragDown(object sender, MouseButtonEventArgs e)
        {
            if(!isAdjustingFoV)
			{
				Unblend();
				TargetCameraAngleX = CameraAngleX;
				TargetCameraAngleY = CameraAngleY;
				// Pinning all targets to the current values stops any zoom or snap left over from
				// before this touch.
				TargetFieldOfView = FieldOfView;
				
				clickedViewportXPosition = e.GetPosition(this).X;
				clickedViewportYPosition = e.GetPosition(this).Y;
				
				Viewport.CaptureMouse();
				ViewportIsCaptured = true;
			}
        }
        
        void CameraDragMove(object sender, MouseEventArgs e)
        {
            if(!isAdjustingFoV)
			{
				if(ViewportIsCaptured)
				{
					// The first 15 move events only set targets that Draw eases toward.
					if(DragMoveCount <= 15)  //We only want to update the TargetCameraAngleX on the FIRST 15 pixels dragged. This allows us to continue dragging without the image jumping back.
					{
						if(CameraAngleY <= 0.785 && CameraAngleY >= -0.785)
						{
							TargetCameraAngleX = CameraAngleX + (e.GetPosition(this).X - clickedViewportXPosition) * TargetCameraAngleMoveRate;
							TargetCameraAngleY = CameraAngleY + (e.GetPosition(this).Y - clickedViewportYPosition) * TargetCameraAngleMoveRate;
						}
						
						if(DragMoveCount == 15)  //If we FINALLY drag 15 pixels of the image, we want to move with the image as the finger drags. To move the image with the finger perfectly, we use X' = X*f(V) and Y' = Y*f(V), where X'/Y' are the delta image/delta finger position
						{
							currentCameraXPosition = CameraAngleX;
							currentCameraYPosition = CameraAngleY;
							
							clickedViewportXPosition = e.GetPosition(this).X;
							clickedViewportYPosition = e.GetPosition(this).Y;
							
							// At FoV 60 this is 0.003 rad per pixel of finger travel. From this
							// point on, the view follows the finger 1:1 in scaled terms from this
							// anchor.
							TargetCameraAngleMoveRate = FieldOfView*(0.00005);  //Just seemed to work best for dragging the images (1.7 MB) around on a 480x800 display
							
							clickedViewportXPosition_even = e.GetPosition(this).X;  //Gotta record these positions for the later coming CameraDragUp
							clickedViewportYPosition_even = e.GetPosition(this).Y;
							clickedViewportXPosition_odd = e.GetPosition(this).X;
							clickedViewportYPosition_odd = e.GetPosition(this).Y;
						}
					}
					else  //If we have already counted 15 pixels of dragging, and the motion is continuing...
					{
						if(CameraAngleY <= 0.785 && CameraAngleY >= -0.785)
						{
							CameraAngleX = currentCameraXPosition + (e.GetPosition(this).X - clickedViewportXPosition) * TargetCameraAngleMoveRate;
							CameraAngleY = currentCameraYPosition + (e.GetPosition(this).Y - clickedViewportYPosition) * TargetCameraAngleMoveRate;
						}
						
						if(CameraAngleY > (0.785))
						{
							CameraAngleY = 0.785;
						}
						else if(CameraAngleY < -(0.785))
						{
							CameraAngleY = -0.785;
						}
						
						//Record the position on where the finger moved to. We also handle odd/even DragMoveCount numbers to help us give a correct drag bit of code in CameraDragUp
						if(DragMoveCount % 2 == 0)
						{
							clickedViewportXPosition_even = e.GetPosition(this).X;
							clickedViewportYPosition_even = e.GetPosition(this).Y;
						}
						else
						{
							clickedViewportXPosition_odd = e.GetPosition(this).X;
							clickedViewportYPosition_odd = e.GetPosition(this).Y;
						}
					}
					
					DragMoveCount++;
				}
			}
        }
        
        void CameraDragUp(object sender, MouseButtonEventArgs e)
        {
            if(!isAdjustingFoV)
			{
				Viewport.ReleaseMouseCapture();
				
				if(DragMoveCount > 15)
				{
					// At FoV 60 the fling rate is 0.0072 rad per pixel, larger than the drag rate,
					// so a flick carries on past the release point.
					var tempMultRate = FieldOfView*(0.00012);
					
					if(CameraAngleY <= 0.785 && CameraAngleY >= -0.785)
					{
						if(DragMoveCount % 2 == 0)
						{
							TargetCameraAngleX = CameraAngleX + (e.GetPosition(this).X - clickedViewportXPosition_even) * tempMultRate;
							TargetCameraAngleY = CameraAngleY + (e.GetPosition(this).Y - clickedViewportYPosition_even) * tempMultRate;
						}
						else
						{
							TargetCameraAngleX = CameraAngleX + (e.GetPosition(this).X - clickedViewportXPosition_odd) * tempMultRate;
							TargetCameraAngleY = CameraAngleY + (e.GetPosition(this).Y - clickedViewportYPosition_odd) * tempMultRate;
						}
					}
				}
				
				// The reset makes the next press start again in the eased phase.
				DragMoveCount = 0;
			}
        }
        
        #endregion
    }
}
