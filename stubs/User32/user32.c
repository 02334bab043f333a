/*
 * Stand-in for the Win32 User32.dll functions the program calls: the caret of the G-code
 * editor (CreateCaret, SetCaretPos, ShowCaret, HideCaret, DestroyCaret). Mono has no such
 * caret API, so these do nothing and report success; the editor's text, selection and editing
 * work without a system caret. Built as libUser32.so and mapped to User32.dll by the
 * program's config (dllmap) where the program runs under Mono.
 */
int CreateCaret(void *hWnd, int hBitmap, int width, int height) { return 1; }
int SetCaretPos(int x, int y) { return 1; }
int ShowCaret(void *hWnd) { return 1; }
int HideCaret(void *hWnd) { return 1; }
int DestroyCaret(void) { return 1; }
