using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Configurator.UI.Components;

namespace Configurator.UI.Utils
{
    class Win32
    {
        /// <summary>
        /// Метод, отправляет (посылает) сообщения окнам
        /// </summary>
        /// <param name="hWnd">хэндл окна назначения</param>
        /// <param name="Msg">сообщение</param>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, IntPtr Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Метод копирует экран окна окна на устройство
        /// </summary>
        /// <param name="hwnd">хендл окна</param>
        /// <param name="hdcBlt">хендл устройства</param>
        /// <param name="nFlags">флаги</param>
        [DllImport("user32.dll")]
        public static extern bool PrintWindow(IntPtr hwnd, IntPtr hdcBlt, uint nFlags);

        /// <summary>
        /// Метод описывает прямоугольник, замыкающий в минимальные размеры окно
        /// </summary>
        /// <param name="hwnd">хендл окна</param>
        /// <param name="rect">размер прямоугольника класса RECT</param>
        /// <param name="erase">флаг стирания фона</param>
        [DllImport("User32.dll")]
        public static extern int GetUpdateRect(IntPtr hwnd, ref RECT rect, Boolean erase);

        /// <summary>
        /// Метод описывает прямоугольник, в который заключено главное окно
        /// нужен для подсчета размеров окна
        /// </summary>
        /// <param name="handle">хэндл окна</param>
        /// <param name="rect">размеры окна</param>
        [DllImport("User32.dll", SetLastError = true)]
        public static extern bool GetWindowRect(IntPtr handle, ref RECT rect);

        /// <summary>
        /// Метод делает старт перерисовки
        /// </summary>
        /// <param name="hWnd">хэндл окна</param>
        /// <param name="paintStruct">описывает окно</param>
        /// <returns>возвращает хэндл устройства отображения</returns>
        [DllImport("User32.dll")]
        public static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT paintStruct);

        /// <summary>
        /// Метод делает конец перерисовки
        /// </summary>
        /// <param name="hWnd">хендл окна</param>
        /// <param name="paintStruct">описывает окно</param>
        /// <returns>возвращает Нулевое значение </returns>
        [DllImport("User32.dll")]
        public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT paintStruct);

        /// <summary>
        /// Метод используется для поиска окна первого уровня.
        /// </summary>
        /// <param name="lpClassName"> имя класса</param>
        /// <param name="lpWindowName">заголовок окна</param>
        /// <returns>дескриптор</returns>
        [DllImport("User32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// Метод используется для поиска окна в списке окон.
        /// </summary>
        /// <param name="hwndParent">хэндл родителя</param>
        /// <param name="hwndChildAfter">хэндл дочернего окна</param>
        /// <param name="lpClassName">имя класса</param>
        /// <param name="lpWindowName">имя окна</param>
        [DllImport("User32.dll")]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpClassName, string lpWindowName);

        /// <summary>
        /// Метод позволяет узнать положение каретки
        /// </summary>
        /// <param name="lpPoint"> возвращает структуру класса POINT содержащую координаты</param>
        /// <returns>возвращает истину при успехе и ложь при ошибке</returns>
        [DllImport("User32.dll")]
        public static extern bool GetCaretPos(out POINT lpPoint);

        /// <summary>
        /// Загружает указанную библиотеку (Kernel32.dll).
        /// </summary>
        /// <param name="dllName">имя библиотеки</param>
        [DllImport("Kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllName);

        /// <summary>
        /// Метод можно использовать для доступа к дополнительной информации для приложения о заданном окне.
        /// </summary>
        /// <param name="hWnd">хэндл окна, к памяти которого может быть получен доступ</param>
        /// <param name="nIndex">адрес слова для получения, либо его другое-слово для получения</param>
        /// <param name="dwNewLong">новое значение для предыдущего окна</param>
        /// <returns>предыдущее значение для указанного смещения, если успешно, или нет</returns>
        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Метод можно использовать для получения доступа к дополнительной информации для приложения о заданном окне.
        /// </summary>
        /// <param name="hWnd">хэндл окна, к памяти которого может быть получен доступ</param>
        /// <param name="nIndex">адрес слова для получения, либо его другое-слово для получения</param>
        /// <returns>первое слово ли второе слово в памяти окна подразумевалось</returns>
        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        public const int GWL_STYLE = -16;
        public const int WS_VISIBLE = 0x10000000;

        /// <summary>
        /// A user32 entry point cannot be imported by exact name with CharSet Auto unless the name
        /// needs no A/W suffix; SetWindowPos has none.
        /// </summary>
        [DllImport("user32", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int uFlags);

        /// <summary>
        /// Структура, которая описывает прямоугольник.
        /// </summary>
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        /// <summary>
        /// Структура, которая описывает перерисовку окна.
        /// </summary>
        public struct PAINTSTRUCT
        {
            public IntPtr hdc;
            public int fErase;
            public RECT rcPaint;
            public int fRestore;
            public int fIncUpdate;
            public int Reserved1;
            public int Reserved2;
            public int Reserved3;
            public int Reserved4;
            public int Reserved5;
            public int Reserved6;
            public int Reserved7;
            public int Reserved8;
        }

        /// <summary>
        /// Метод разрешает перерисовку
        /// </summary>
        /// <param name="Handle">Хэндл окна</param>
        public static void EnableRedraw(IntPtr Handle)
        {
            // WM_SETREDRAW
            Win32.SendMessage(Handle, (IntPtr)11, (IntPtr)1, IntPtr.Zero);
        }

        /// <summary>
        /// Метод отменяет разрешение на перерисовку
        /// </summary>
        /// <param name="Handle">Хэндл окна</param>
        public static void DisableRedraw(IntPtr Handle)
        {
            // WM_SETREDRAW
            Win32.SendMessage(Handle, (IntPtr)11, (IntPtr)0, IntPtr.Zero);
        }
    }
}
