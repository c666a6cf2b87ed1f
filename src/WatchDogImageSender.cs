using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Windows;
using System.Xml;
using LorroTra.X;

namespace LorroTra
{
    /// <summary>
    /// 이미지 전송 클래스
    /// </summary>
    public class WatchDogImageSender : IDisposable
    {
        /// <summary>
        /// dispose 여부
        /// </summary>
        private bool _Disposed = false;

        /// <summary>
        /// 타이머 카운트
        /// </summary>
        private int _TimerCount = 0;

        /// <summary>
        /// 활성 상태
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }
        private bool _Enabled = false;

        /// <summary>
        /// 이미지 포맷
        /// </summary>
        public ImageFormatType ImageFormatType
        {
            get
            {
                return _ImageFormatType;
            }
            set
            {
                _ImageFormatType = value;
            }
        }
        private ImageFormatType _ImageFormatType = ImageFormatType.None;

        /// <summary>
        /// 크기
        /// </summary>
        public System.Windows.Size Size
        {
            get
            {
                return _Size;
            }
            set
            {
                _Size = value;
            }
        }
        private System.Windows.Size _Size;

        /// <summary>
        /// 문구
        /// </summary>
        public ImageLabel ImageLabel
        {
            get
            {
                if (_ImageLabel == null)
                    _ImageLabel = new ImageLabel();
                return _ImageLabel;
            }
            set
            {
                _ImageLabel = value;
            }
        }
        private ImageLabel _ImageLabel = null;

        /// <summary>
        /// 전송 간격 (ms)
        /// </summary>
        public int Interval
        {
            get
            {
                return _Interval;
            }
            set
            {
                _Interval = value;
            }
        }
        private int _Interval = 0;

        /// <summary>
        /// 디바이스 인덱스
        /// </summary>
        public int DeviceIndex
        {
            get
            {
                return _DeviceIndex;
            }
            set
            {
                _DeviceIndex = value;
            }
        }
        private int _DeviceIndex = 0;

        /// <summary>
        /// 문구 형식
        /// </summary>
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
            }
        }
        private string _Text = "";

        /// <summary>
        /// 생성자
        /// </summary>
        public WatchDogImageSender()
        {
            _Disposed = false;
        }

        /// <summary>
        /// 인터페이스 구현
        /// - https://learn.microsoft.com/en-us/dotnet/api/system.idisposable?view=netframework-4.8
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 이미지 전송
        /// </summary>
        public void SendImage(Bitmap bitmap)
        {
            if (!Enabled) return;
            if (bitmap == null) return;
            // A Size that was never set is zero by zero, which is not Empty; any size whose
            // truncated width or height is zero would fail in the Bitmap constructor below.
            if (Size.IsEmpty || (int)Size.Width <= 0 || (int)Size.Height <= 0) return;

            // ---------------------------------
            // 출력 시간
            // ---------------------------------
            DateTime dtNow = DateTime.Now;

            // The output bitmap is always exactly Size, whatever the source size, so the source is
            // stretched to fit and its aspect ratio is not kept. Fractional sizes are truncated by
            // the cast.
            Bitmap clone = new Bitmap((int)Size.Width, (int)Size.Height);

            // ---------------------------------
            // 그리기 영역 (비율에 맞춰 이미지를 변환한다.)
            // ---------------------------------
            using (Graphics g = Graphics.FromImage(clone))
            {
                // 원본 이미지를 그림
                g.DrawImage(bitmap, 
                    new Rectangle(0, 0, (int)Size.Width, (int)Size.Height), // 복사대상 위치
                    new Rectangle(0, 0, bitmap.Width, bitmap.Height),       // 원본이미지 위치
                    GraphicsUnit.Pixel);

                // 텍스트
                ImageLabel.DrawLabel(UpdateText(Text, dtNow), g, (int)Size.Width, (int)Size.Height);
            }

            // ---------------------------------------
            // 이미지 전송
            // ---------------------------------------
            SendImageImpl(clone);
        }

        /// <summary>
        /// 타이머 시간 확인
        /// </summary>
        public bool TestTimer(int time)
        {
            // Interval 0 or less disables the timer entirely, even when the sender is enabled.
            if (!Enabled || Interval <= 0) return false;

            // Elapsed time is summed across calls; for example, with Interval 1000 and ticks of
            // 300 the fourth call reaches 1200 and returns true.
            _TimerCount += time;
            if (_TimerCount >= Interval)
            {
                // Reset to zero rather than subtracting Interval, so the overshoot (200 in the
                // example) is dropped and sends drift later over time.
                _TimerCount = 0;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 문구 갱신
        /// </summary>
        protected string UpdateText(string text, DateTime dtNow)
        {
            // The format "0#" pads to at least two digits, so 5 becomes "05" and the year stays
            // four digits. Tokens are case-sensitive: %MM% is month and %mm% is minute.
            return text.Replace("%YYYY%", dtNow.Year.ToString("0#")).
                Replace("%MM%", dtNow.Month.ToString("0#")).
                Replace("%DD%", dtNow.Day.ToString("0#")).
                Replace("%HH%", dtNow.Hour.ToString("0#")).
                Replace("%mm%", dtNow.Minute.ToString("0#")).
                Replace("%ss%", dtNow.Second.ToString("0#")).
                Replace("%ID%", DeviceIndex.ToString());
        }

        /// <summary>
        /// 구현 및 소멸 함수
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // The ImageLabel getter recreates an object when it is null, so this check is
                    // always true and may build a label only to dispose it.
                    if (ImageLabel != null) ImageLabel.Dispose();
                }
                // Cleared even on finalizer paths, so a later access through the getter gets a
                // fresh label rather than a disposed one.
                ImageLabel = null;

                _Disposed = true;
            }
        }

        /// <summary>
        /// 콘피그 읽기 (견본)
        /// </summary>
        protected virtual bool OnReadFromXml(XmlNode xmlNode)
        {
            return true;
        }

        /// <summary>
        /// 콘피그 저장 (견본)
        /// </summary>
        protected virtual bool OnWriteToXml(XmlWriter writer)
        {
            return true;
        }

        /// <summary>
        /// 이미지 보내기
        /// </summary>
        protected virtual void SendImageImpl(Bitmap bitmap)
        {
        }
    }
}
