using System;
using System.Windows;
using WpfAnimatedGif;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LorroTra
{
    /// <summary>
    /// 윈도우 위치, 크기, 스타일 설정 클래스
    /// </summary>
    public class WindowParams
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public WindowParams()
        {
            LocationBase = WindowLocationBase.Screen;
            LocationType = WindowLocationType.Full;
        }

        /// <summary>
        /// 윈도우 기준 위치
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public WindowLocationBase LocationBase { get; set; }

        /// <summary>
        /// 윈도우 위치 타입
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public WindowLocationType LocationType { get; set; }

        /// <summary>
        /// 윈도우 위치 (LocationType.Fixed, LocationType.Saved)
        /// </summary>
        public Point Location { get; set; }

        /// <summary>
        /// 윈도우 크기 (LocationType.Fixed)
        /// </summary>
        public Size Size { get; set; }

        /// <summary>
        /// 윈도우 테두리 사용 여부
        /// </summary>
        public bool Border { get; set; }

        /// <summary>
        /// 윈도우를 표시하는 대상 화면의 인덱스 (LocationBase.Screen 인 경우)
        /// </summary>
        public int ScreenIndex { get; set; }

        /// <summary>
        /// 윈도우 마진
        /// </summary>
        public Thickness Margins { get; set; }

        /// <summary>
        /// 윈도우 배경 - true: 사용자 조정, false: 광고 (또는 개별 프로그램에서 조정)
        /// </summary>
        public bool IsCustomBackground { get; set; }

        /// <summary>
        /// 윈도우 배경 파라미터
        /// </summary>
        public Background CustomBackground
        {
            get
            {
                // Created lazily so callers never get null, even when deserialized settings left
                // it unset.
                if (_CustomBackground == null)
                    _CustomBackground = new Background();
                return _CustomBackground;
            }
            set
            {
                _CustomBackground = value;
            }
        }

        /// <summary>
        /// 윈도우 배치 영역 (윈도우 실제 배치 전에 참조 용)
        /// </summary>
        public Rect GetBaseAreaBounds()
        {
            // Empty means "no area"; every branch below replaces it, so callers always get the
            // bounds of a monitor or of the virtual screen.
            Rect baseAreaBounds = Rect.Empty;
            // On Windows 8 or later a full-size window based on the desktop is pinned to monitor 0
            // instead of the virtual screen, since the existing note says a wrongly placed ad
            // window cannot be operated properly.
            if (X.Sys.IsWindows8 &&
                LocationBase == WindowLocationBase.Desktop &&
                LocationType == WindowLocationType.Full)
            {
                // 윈도우 8 이상에서는 광고창이 위치가 올바르지 않으면 조작이 제대로 되지 않는 문제가 있음.
                // 따라서, 광고창에서는 전체 크기 연출을 위하여 첫 번째 모니터 화면 크기(Normal 모드 실행 시 PS 화면)로 배치.
                baseAreaBounds = X.Screens.GetMonitorBounds(0);
            }
            else
            {
                // ----------------------------------
                // 1. 기준 화면 또는 모니터를 구한다.
                // ----------------------------------
                if (LocationBase == WindowLocationBase.Desktop)
                {
                    // The virtual screen spans every monitor, so a Full window here covers all of
                    // them and Left/Top may be negative when a monitor sits left of or above the
                    // primary.
                    baseAreaBounds = X.Screens.VirtualScreenBounds;
                }
                else
                {
                    // ScreenIndex is passed through unchecked; what an out-of-range index yields
                    // depends on X.Screens.GetMonitorBounds.
                    baseAreaBounds = X.Screens.GetMonitorBounds(ScreenIndex);
                }
            }
            return baseAreaBounds;
        }

        /// <summary>
        /// 윈도우 위치 설정
        /// </summary>
        public void SetWindowParams(Window window)
        {
            if (window == null) return;

            // Border also decides whether the user may resize; without it the window is borderless
            // and fixed-size, as a kiosk full-screen window needs.
            if (Border)
            {
                window.WindowStyle = WindowStyle.SingleBorderWindow;
                window.ResizeMode = ResizeMode.CanResize;
            }
            else
            {
                window.WindowStyle = WindowStyle.None;
                window.BorderThickness = new Thickness(0, 0, 0, 0);
                window.ResizeMode = ResizeMode.NoResize;
            }

            // ----------------------------------
            // 위치 설정 전 윈도우 클라이언트 크기를 구한다.
            // ----------------------------------
            var bounds = GetWindowLocation(window);

            // ----------------------------------
            // 윈도우의 위치를 조정한다.
            // ----------------------------------
            window.Left = X.Screens.PixelsToPoints((int)bounds.Left, X.LengthDirection.Horizontal);
            // Bounds are in pixels but WPF Left/Top/Width/Height are device-independent units, so
            // each is converted; the cast to int drops any fraction first.
            window.Top = X.Screens.PixelsToPoints((int)bounds.Top, X.LengthDirection.Vertical);
            window.Width = X.Screens.PixelsToPoints((int)bounds.Width, X.LengthDirection.Horizontal);
            window.Height = X.Screens.PixelsToPoints((int)bounds.Height, X.LengthDirection.Vertical);
        }

        /// <summary>
        /// 윈도우 위치
        /// </summary>
        public Rect GetWindowLocation(Window window)
        {
            if (window == null) return Rect.Empty;

            Rect baseAreaBounds = GetBaseAreaBounds();

            // ----------------------------------
            // 좌표 및 크기
            // ----------------------------------
            double left = baseAreaBounds.Left;
            double top = baseAreaBounds.Top;
            // Size is used as-is for Fixed, Saved and Center, and is replaced only for Full.
            double width = Size.Width;
            double height = Size.Height;

            switch (LocationType)
            {
                case WindowLocationType.Fixed:
                case WindowLocationType.Saved:
                    // Location is an offset from the base area's corner, not an absolute screen
                    // point; for example base left 1920 plus Location.X 100 gives 2020.
                    left += Location.X;
                    top += Location.Y;
                    break;

                case WindowLocationType.Center:
                    // Centering within the base area: base width 1920 with window width 1280 gives
                    // left += 320. A window larger than the area gets a negative offset.
                    left += (baseAreaBounds.Width - width) / 2;
                    top += (baseAreaBounds.Height - height) / 2;
                    break;

                // Full ignores Location and Size and takes the whole base area.
                case WindowLocationType.Full:
                    width = baseAreaBounds.Width;
                    height = baseAreaBounds.Height;
                    break;
            }

            return new Rect(left, top, width, height);
        }

        /// <summary>
        /// 사용자 파일 목록
        /// </summary>
        public List<string> GetUserFiles()
        {
            return CustomBackground.GetUserFiles();
        }

        /// <summary>
        /// Only the Background object is excluded from binary serialization; Newtonsoft.Json still
        /// sees it through the CustomBackground property, whose getter creates it on demand.
        /// </summary>
        [NonSerialized]
        private Background _CustomBackground;
    }
}
