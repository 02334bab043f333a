/*
 * Stand-in for the Win32 User32.dll functions the program calls: the caret of the G-code
 * editor (CreateCaret, SetCaretPos, ShowCaret, HideCaret, DestroyCaret) and the scroll position
 * of the project tree (GetScrollPos, SetScrollPos). Mono has no such API, so these do nothing:
 * the caret calls report success and the scroll calls report position 0. The editor's text,
 * selection and editing, and the tree, work without them. Built as libUser32.so and mapped to User32.dll by the
 * program's config (dllmap) where the program runs under Mono.
 */
int CreateCaret(void *hWnd, int hBitmap, int width, int height) { return 1; }
int SetCaretPos(int x, int y) { return 1; }
int ShowCaret(void *hWnd) { return 1; }
int HideCaret(void *hWnd) { return 1; }
int DestroyCaret(void) { return 1; }
int GetScrollPos(void *hWnd, int nBar) { return 0; }
int SetScrollPos(void *hWnd, int nBar, int nPos, int bRedraw) { return 0; }
