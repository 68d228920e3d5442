/* Stand-in for the native APEditor_dll.dll: its eleven exports hand every call to the managed editor stand-in (ScintillaNet.APEditor). */
#include <stdint.h>

typedef intptr_t (*dispatch_fn)(int function, intptr_t editor, intptr_t a, intptr_t b, intptr_t c, intptr_t d);

static dispatch_fn dispatch;

void APEditor_SetDispatcher(dispatch_fn function) { dispatch = function; }

static intptr_t call(int function, void *editor, intptr_t a, intptr_t b, intptr_t c, intptr_t d)
{
    return dispatch ? dispatch(function, (intptr_t)editor, a, b, c, d) : 0;
}

int64_t EditorInitialize(void *hWnd) { return call(0, hWnd, 0, 0, 0, 0); }
int EditorSend(void *editor, int msg, intptr_t wParam, intptr_t lParam) { return (int)call(1, editor, msg, wParam, lParam, 0); }
int EditorGetStyledText(void *editor, int startPos, int endPos, uint8_t *text, uint8_t *styleInfo) { return (int)call(2, editor, startPos, endPos, (intptr_t)text, (intptr_t)styleInfo); }
int EditorGetTextRange(void *editor, uint8_t *text, int startPos, int endPos) { return (int)call(3, editor, (intptr_t)text, startPos, endPos, 0); }
int EditorIsSelCom(void *editor) { return (int)call(4, editor, 0, 0, 0, 0); }
int EditorSetFont(void *editor, const char *fontName, int size, int ital) { return (int)call(5, editor, (intptr_t)fontName, size, ital, 0); }
int EditorScrollToLine(void *editor, int line, int isLine) { return (int)call(6, editor, line, isLine, 0, 0); }
int EditorSelectText(void *editor, int pos1, int pos2) { return (int)call(7, editor, pos1, pos2, 0, 0); }
void EditorShiftEnter(void *editor) { call(8, editor, 0, 0, 0, 0); }
int CheckOpenBrace(void *hwnd, int64_t pos) { return (int)call(9, hwnd, (intptr_t)pos, 0, 0, 0); }
void CheckBraces(void *hwnd, int64_t pos) { call(10, hwnd, (intptr_t)pos, 0, 0, 0); }
